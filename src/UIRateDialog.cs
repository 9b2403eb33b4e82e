/*
 * Shows a rating prompt with two buttons. Awake keeps a single static instance, and
 * internalCreateUI builds the prefab and caches its UIRateDialogGetter. Rate returns to the
 * previous screen, marks every entry of GameData.hasMissionRateList true, saves, and opens the
 * platform rating. Later only returns to the previous screen.
 */
using UnityEngine;

public class UIRateDialog : UIDialogBase {
	public UIRateDialogGetter uiGetter;
	public static UIRateDialog instance;
	
	protected void Awake(){
		// If a second copy wakes up, it only logs a warning, and the first instance stays
		// registered.
		if(instance != null && instance != this){
			Debug.LogWarning(instance.name+" instance should be singleton!");
		}
		else{
			instance = this;
		}
	}
	
	protected override void internalCreateUI(){
		GameObject ui = creator.createUI(this.transform, prefabName);
		if(ui != null){
			uiGetter = ui.GetComponent<UIRateDialogGetter>();
		}
		ui.transform.localPosition = Vector3.zero;
		ui.transform.localScale = Vector3.one;
	}
	
	
	protected override MonoBehaviour internalGetUIGetter(){
		return uiGetter;
	}

	protected override void internalSetUIGetterNull(){
		uiGetter = null;
	}
	
	public void onButtonClick(GameObject bt){
		// The buttons are matched against the cached getter, so uiGetter must be set when a click
		// arrives.
		if(bt == uiGetter.btRate){
			MonoInstance<UISwitcher>.instance.backToLastUI();

			//使得玩家在评价完成之后不再收到提示
			for(int i = 0; i < GameData.hasMissionRateList.Length; i ++)
				GameData.hasMissionRateList[i] = true; 

			GameData.saveAllData();

			
			Platform.rating();
		}
		else if(bt == uiGetter.btLater){
			MonoInstance<UISwitcher>.instance.backToLastUI();
			
		}

	}
	/// <summary>
	/// Clearing the static lets UIRateDialogGetter.OnDestroy skip unregistering once the dialog is
	/// gone.
	/// </summary>
	protected void OnDestroy(){
		instance = null;
	}
}
