/*
 * Holds the settings screen's widget references and connects eight of its buttons to
 * UISetting.SettingButtonClick. Awake adds the handler through UISetting.GetInstance, and
 * OnDestroy removes it unless the settings instance is already gone.
 */
using UnityEngine;

public class UISettingGetter : MonoBehaviour  {
	public GameObject btExit;
	public GameObject btSound;
	public GameObject btMusic;
	public GameObject ojmenu;
	public GameObject btAbout;
	public GameObject AboutPage;
	public GameObject btResetData;
	
	public GameObject btCtrlGravity;
	public GameObject btCtrlButton;
	public GameObject sliderMusic;
	public GameObject sliderSound;
	public GameObject silderSensitivity;
	public GameObject ojHighwayCtrl;


	

	
	/// <summary>
	/// Each array holds two textures, the selected look at index 0 and the unselected one at index
	/// 1, as UISetting.setBtSelect reads them.
	/// </summary>
	public Texture[] texSelectedList;
	public Texture[] texGravityCtrlList;
	public Texture[] texBtCtrlList;
	public GameObject btAboutClose;
	
	/// <summary>
	/// GetInstance is used so the handler can be bound even when UISetting's own Awake hasn't set
	/// the static yet.
	/// </summary>
	private void Awake(){

		AddBtnDelegateEvent(btSound, UISetting.GetInstance().SettingButtonClick);
		AddBtnDelegateEvent(btMusic, UISetting.GetInstance().SettingButtonClick);
		AddBtnDelegateEvent(btExit, UISetting.GetInstance().SettingButtonClick);
		AddBtnDelegateEvent(btCtrlGravity, UISetting.GetInstance().SettingButtonClick);
		AddBtnDelegateEvent(btCtrlButton, UISetting.GetInstance().SettingButtonClick);
		AddBtnDelegateEvent(btResetData, UISetting.GetInstance().SettingButtonClick);
		AddBtnDelegateEvent(btAbout, UISetting.GetInstance().SettingButtonClick);
		AddBtnDelegateEvent(btAboutClose, UISetting.GetInstance().SettingButtonClick);
	}
	
	private void OnDestroy(){
		// When UISetting is already destroyed, its handlers are not removed here.
		if(UISetting.instance == null)
		{
			return;
		}
		
		RemoveBtnDelegateEvent(btSound, UISetting.instance.SettingButtonClick);
		RemoveBtnDelegateEvent(btMusic, UISetting.instance.SettingButtonClick);
		RemoveBtnDelegateEvent(btExit, UISetting.instance.SettingButtonClick);
		
		RemoveBtnDelegateEvent(btCtrlGravity, UISetting.instance.SettingButtonClick);
		RemoveBtnDelegateEvent(btCtrlButton, UISetting.instance.SettingButtonClick);
		RemoveBtnDelegateEvent(btResetData, UISetting.instance.SettingButtonClick);
		
		RemoveBtnDelegateEvent(btAbout, UISetting.GetInstance().SettingButtonClick);
		RemoveBtnDelegateEvent(btAboutClose, UISetting.GetInstance().SettingButtonClick);
	}
	
	/// <summary>
	/// Skips unassigned buttons, so a layout may leave some of these fields empty.
	/// </summary>
	protected void AddBtnDelegateEvent(GameObject _btn, UIEventListener.VoidDelegate _btnDelegate){
		if (_btn == null)
		{
			return;
		}
		
		UIEventListener.Get(_btn).onClick += _btnDelegate;
	}
	
	protected void RemoveBtnDelegateEvent(GameObject _btn, UIEventListener.VoidDelegate _btnDelegate){
		if (_btn == null)
		{
			return;
		}
		
		UIEventListener.Get(_btn).onClick -= _btnDelegate;
	}
}
