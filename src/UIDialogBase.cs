/*
 * Dialog base that sends its buttons' down, up and click events to an owning UI when uiOwer is
 * set, and to its own handlers otherwise.
 */
using UnityEngine;

public class UIDialogBase : UIBase
{
	public UIBase uiOwer;

	protected override void registerButtonEvent (MyButton bt)
	{
		if (uiOwer != null)
		{
			bt.registerButtonDownEvent(new MyButton.ButtonEvent(uiOwer.onButtonDown));
			bt.registerButtonUpEvent(new MyButton.ButtonEvent(uiOwer.onButtonUp));
			bt.registerButtonClickEvent(new MyButton.ButtonEvent(uiOwer.onButtonClick));
		}
		else
		{
			bt.registerButtonDownEvent(new MyButton.ButtonEvent(onButtonDown));
			bt.registerButtonUpEvent(new MyButton.ButtonEvent(onButtonUp));
			bt.registerButtonClickEvent(new MyButton.ButtonEvent(onButtonClick));
		}
	}

}
