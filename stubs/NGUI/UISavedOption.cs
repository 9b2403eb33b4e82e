// Stand-in for the NGUI widget library: UISavedOption, keeping a slider's value in PlayerPrefs.
using UnityEngine;

public class UISavedOption : MonoBehaviour
{
	UIProgressBar mSlider;

	string key { get { return "NGUI State: " + name; } }

	void Awake () { mSlider = GetComponent<UIProgressBar>(); }

	void OnEnable ()
	{
		if (mSlider == null) return;
		EventDelegate.Add(mSlider.onChange, SaveProgress);
		mSlider.value = PlayerPrefs.GetFloat(key, mSlider.value);
	}

	void OnDisable ()
	{
		if (mSlider != null) EventDelegate.Remove(mSlider.onChange, SaveProgress);
	}

	public void SaveProgress ()
	{
		PlayerPrefs.SetFloat(key, UIProgressBar.current.value);
	}
}
