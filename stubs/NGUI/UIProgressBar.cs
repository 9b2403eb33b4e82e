// Stand-in for the NGUI widget library: UIProgressBar, UISlider and UIScrollBar.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : UIWidgetContainer
{
	public static UIProgressBar current;

	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] protected float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set
		{
			float before = this.value;
			// Unlike NGUI, no foreground or thumb is redrawn here.
			mValue = Mathf.Clamp01(value);
			if (before == this.value) return;
			if (current == null && EventDelegate.IsValid(onChange))
			{
				current = this;
				EventDelegate.Execute(onChange);
				current = null;
			}
		}
	}

	public float alpha = 1f;
}

public class UISlider : UIProgressBar
{
}

public class UIScrollBar : UISlider
{
}
