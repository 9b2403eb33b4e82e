// Stand-in for the NGUI widget library: UIInput, an editable text field.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public UILabel label;

	[SerializeField] protected string mValue = "";
	protected string mDefaultText = "";

	public string value
	{
		get { return mValue; }
		set
		{
			string v = value ?? "";
			// Unlike NGUI's UIInput, a change here fires no onChange callbacks.
			if (mValue == v) return;
			mValue = v;
			UpdateLabel();
		}
	}

	void Awake ()
	{
		if (label != null && string.IsNullOrEmpty(mDefaultText)) mDefaultText = label.text;
	}

	void Start () { UpdateLabel(); }

	public void UpdateLabel ()
	{
		if (label != null) label.text = string.IsNullOrEmpty(mValue) ? mDefaultText : mValue;
	}
}
