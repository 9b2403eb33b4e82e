/*
 * Drives the settings screen. showState decides in showImp which controls appear for the menu,
 * gunner or highway context. Every button click goes to SettingButtonClick, including the confirm
 * dialog's buttons, because the reset request passes this same method as the dialog's callback.
 * Music, sound and control choices are written to GameData and shown by swapping button sprites.
 * hide saves all data.
 */
using UnityEngine;

public class UISetting : UIBase {
	
	
	public UISettingGetter uiGetter;
	
	// state
	public enum ShowState{
		MENU_SETTING	    = 0,
		GUNNER_SETTING      = 1,
		HIGHWAY_SETTING     = 2,		
	}
	/// <summary>
	/// Set by whoever opens the screen, before showImp runs, to choose which controls are hidden.
	/// </summary>
	public ShowState showState;
	
	
	
	// sigleton
	public static UISetting instance;
	
	protected void Awake(){
		if(instance != null && instance != this){
			Debug.LogWarning(instance.name+" instance should be singleton!");
		}
		else{
			instance = this;
		}
	}

	/// <summary>
	/// Saves when leaving the screen, so toggles made here persist.
	/// </summary>
	public override void hide(){
		base.hide();
		GameData.saveAllData();
	}
	
	/// <summary>
	/// Falls back to a scene search when the static is empty. UISettingGetter.Awake calls this, so
	/// it works even if this object's Awake has not run yet.
	/// </summary>
	public static UISetting GetInstance()
	{
		if(instance == null)
			instance = GameObject.FindObjectOfType(typeof (UISetting)) as UISetting;
		
		return instance;
	}
	
	protected override void internalCreateUI(){
		GameObject ui = creator.createUI(this.transform, prefabName);
		if(ui != null){
			uiGetter = ui.GetComponent<UISettingGetter>();
			ui.transform.localScale = Vector3.one;
			ui.transform.localPosition = Vector3.zero;			
		}
	}
	
	protected override MonoBehaviour internalGetUIGetter(){
		return uiGetter;
	}

	protected override void internalSetUIGetterNull(){
		uiGetter = null;
	}
	
	public void SettingButtonClick(GameObject bt){
		if(bt == uiGetter.btExit){
			MonoInstance<UISwitcher>.instance.backToLastUI();
		}
		
		else if(bt == uiGetter.btMusic)
		{
			// Flips the stored flag first, then redraws the button and tells the audio controller
			// to match the new value.
			GameData.isMusicOn = !GameData.isMusicOn;
			
			setBtSelect(uiGetter.btMusic, GameData.isMusicOn, uiGetter.texSelectedList);
			
			if(GameData.isMusicOn)
				MonoInstance<AudioController>.instance.turnOnMusic();
			else
				MonoInstance<AudioController>.instance.turnOffMusic();
		}
		else if(bt == uiGetter.btSound)
		{
			GameData.isSoundOn = !GameData.isSoundOn;
			
			setBtSelect(uiGetter.btSound, GameData.isSoundOn, uiGetter.texSelectedList);
			
			if(GameData.isSoundOn)
				MonoInstance<AudioController>.instance.turnOnSound();
			else
				MonoInstance<AudioController>.instance.turnOffSound();
		}
		else if(bt == uiGetter.btResetData){
			// SettingButtonClick is handed to the confirm dialog as its callback, so its OK and
			// cancel clicks come back to the branch below.
			UISureDialog.instance.isAddToUIStack = true;
			UISureDialog.instance.showSureDialog1(GameTextDes.Instance.text_title_resetConfirm, SettingButtonClick,true,false,false);
		}
		else if(bt == uiGetter.btAbout)
		{
			uiGetter.AboutPage.SetActive(true);
		}
		else if(bt == uiGetter.btAboutClose)
		{
			uiGetter.AboutPage.SetActive(false);

		}
		else if(bt == UISureDialog.instance.uiGetter.btOk || 
			bt == UISureDialog.instance.uiGetter.btCancel || bt == UISureDialog.instance.uiGetter.btCancel2)
		{						
			// Only OK resets the game data. All three confirm buttons return to the previous
			// screen.
			if(bt == UISureDialog.instance.uiGetter.btOk){
				GameData.resetData();
				MonoInstance<UISwitcher>.instance.backToLastUI();
			}
			else if(bt == UISureDialog.instance.uiGetter.btCancel){
				MonoInstance<UISwitcher>.instance.backToLastUI();
			}
			else if(bt == UISureDialog.instance.uiGetter.btCancel2){
				MonoInstance<UISwitcher>.instance.backToLastUI();
			}

			// Detaches this handler from the confirm dialog after any of its buttons.
			UISureDialog.instance.DestoryShowDialog(SettingButtonClick);
		}
		else if(bt == uiGetter.btCtrlGravity)
		{
			// Gravity and button control exclude each other, so both buttons are redrawn, each
			// from its own texture pair.
			GameData.isHighwayButtonCtrl = false;
			
			setBtSelect(uiGetter.btCtrlGravity, !GameData.isHighwayButtonCtrl, uiGetter.texGravityCtrlList);
			setBtSelect(uiGetter.btCtrlButton, GameData.isHighwayButtonCtrl, uiGetter.texBtCtrlList);
		}
		else if(bt == uiGetter.btCtrlButton)
		{
			GameData.isHighwayButtonCtrl = true;
			

			setBtSelect(uiGetter.btCtrlGravity, !GameData.isHighwayButtonCtrl, uiGetter.texGravityCtrlList);
			setBtSelect(uiGetter.btCtrlButton, GameData.isHighwayButtonCtrl, uiGetter.texBtCtrlList);
			
		}

		
	}
	
	protected void OnDestroy(){

		instance = null;
	}
	
	/// <summary>
	/// texList[0] is the selected look and texList[1] the unselected one, so each array needs two
	/// entries. For example, isSelected false gives index 1. The texture's name is used as the
	/// sprite name, so the atlas must hold a sprite with the same name.
	/// </summary>
	private void setBtSelect(GameObject btn, bool isSelected, Texture[] texList)
	{
		// set UISprite
		int _resIdx = isSelected ? 0 : 1;
		btn.transform.GetComponent<UISprite>().spriteName = texList[_resIdx].name;
		// set UIButton
		btn.transform.GetComponent<UIButton>().normalSprite = texList[_resIdx].name;
	}

	
	/// <summary>
	/// True gives a yellow tint (blue channel 0.5), and false restores plain white.
	/// </summary>
	private void setBtColor(GameObject btn, bool state){
		if(state)
			btn.transform.GetComponent<UISprite>().color = new Color(1, 1, 0.5f, 1);
		else
			btn.transform.GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
	}

	
	#region implement UIBase


	public override void show()
	{
		base.show();
		
		// Redraws the sound and music buttons from the stored flags each time the screen opens.
		setBtSelect(uiGetter.btSound, GameData.isSoundOn, uiGetter.texSelectedList);
		setBtSelect(uiGetter.btMusic, GameData.isMusicOn, uiGetter.texSelectedList);
		
	}
	
	public override void showImp(){
		base.showImp();
		

		// Menu hides the sensitivity slider, highway controls and About, and moves Reset to y
		// -125. Gunner hides Reset, About, the menu group and highway controls. Highway hides
		// Reset, About, the menu group and sensitivity, and redraws the two control buttons.
		switch(this.showState){
		case ShowState.MENU_SETTING:
			uiGetter.silderSensitivity.SetActiveRecursively(false);
			uiGetter.ojHighwayCtrl.SetActiveRecursively(false);	
			uiGetter.btAbout.SetActive(false);

			uiGetter.btResetData.transform.localPosition = new Vector3(0,-125f, 0);
			uiGetter.AboutPage.SetActive(false);
			break;
		case ShowState.GUNNER_SETTING:
			uiGetter.btResetData.gameObject.active = false;
			uiGetter.AboutPage.SetActive(false);
			uiGetter.btAbout.SetActive(false);
			uiGetter.ojmenu.SetActive(false);
			uiGetter.ojHighwayCtrl.SetActiveRecursively(false);
			break;
		case ShowState.HIGHWAY_SETTING:

			uiGetter.btResetData.active = false;
			uiGetter.AboutPage.SetActive(false);
			uiGetter.btAbout.SetActive(false);
			uiGetter.ojmenu.SetActive(false);
			uiGetter.silderSensitivity.gameObject.SetActiveRecursively(false);
			
			setBtSelect(uiGetter.btCtrlGravity, !GameData.isHighwayButtonCtrl, uiGetter.texGravityCtrlList);
			setBtSelect(uiGetter.btCtrlButton, GameData.isHighwayButtonCtrl, uiGetter.texBtCtrlList);
			break;
		}
		

	}
	
	
	#endregion
}
