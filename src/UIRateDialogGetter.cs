/*
 * Wires the dialog's two buttons to UIRateDialog.instance.onButtonClick on Awake and removes them
 * on destroy. UIRateDialog.instance must already be set before this Awake runs.
 */
using UnityEngine;

public class UIRateDialogGetter : MonoBehaviour {
	public GameObject btRate;
	public GameObject btLater;
	
	private void Awake(){	
		UIBase.AddBtnDelegateEvent(btRate, UIRateDialog.instance.onButtonClick);
		UIBase.AddBtnDelegateEvent(btLater, UIRateDialog.instance.onButtonClick);
	
	}
	
	private void OnDestroy(){
		// Skips removal when the dialog was destroyed first and its static is already null.
		if(UIRateDialog.instance == null)
		{
			return;
		}
		
		UIBase.RemoveBtnDelegateEvent(btRate, UIRateDialog.instance.onButtonClick);
		UIBase.RemoveBtnDelegateEvent(btLater, UIRateDialog.instance.onButtonClick);
	
	}
}
