// Stand-in for the NGUI widget library: UIToggle, a checkbox or radio button.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : UIWidgetContainer
{
	public static List<UIToggle> list = new List<UIToggle>();

	public int group = 0;
	public bool startsActive = false;

	bool mIsActive = true;
	bool mStarted = false;

	public bool value
	{
		get { return mStarted ? mIsActive : startsActive; }
		set
		{
			if (!mStarted) startsActive = value;
			else if (group == 0 || value) Set(value);
		}
	}

	void OnEnable () { if (!list.Contains(this)) list.Add(this); }

	void OnDisable () { list.Remove(this); }

	void Start ()
	{
		if (mStarted) return;
		mIsActive = !startsActive;
		mStarted = true;
		Set(startsActive);
	}

	void OnClick ()
	{
		Collider col = GetComponent<Collider>();
		if (enabled && (col == null || col.enabled)) value = !value;
	}

	/// <summary>
	/// Only the state changes here, while NGUI's UIToggle also runs its onChange callbacks and
	/// shows or hides its checkmark.
	/// </summary>
	void Set (bool state)
	{
		if (!mStarted)
		{
			mIsActive = state;
			startsActive = state;
			return;
		}
		if (mIsActive == state) return;
		if (group != 0 && state)
		{
			foreach (UIToggle other in list.ToArray())
				if (other != this && other.group == group) other.Set(false);
		}
		mIsActive = state;
	}
}
