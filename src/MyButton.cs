using UnityEngine;

/// <summary>
/// Button that reports press, release and click to the handlers a screen registers. The touch
/// messages come from the UI camera (OnPress, OnClick).
/// </summary>
public class MyButton : MonoBehaviour
{
	public delegate void ButtonEvent(MyButton bt);

	private ButtonEvent onClickEvent;
	private ButtonEvent onDownEvent;
	private ButtonEvent onUpEvent;

	public void registerButtonClickEvent(ButtonEvent e)
	{
		onClickEvent = e;
	}

	public void registerButtonDownEvent(ButtonEvent e)
	{
		onDownEvent = e;
	}

	public void registerButtonUpEvent(ButtonEvent e)
	{
		onUpEvent = e;
	}

	void OnPress(bool isPressed)
	{
		if (UIWidgets.isAllIgnoreInput)
			return;

		if (isPressed)
		{
			if (onDownEvent != null)
				onDownEvent(this);
		}
		else
		{
			if (onUpEvent != null)
				onUpEvent(this);
		}
	}

	void OnClick()
	{
		if (UIWidgets.isAllIgnoreInput)
			return;

		if (onClickEvent != null)
			onClickEvent(this);
	}
}
