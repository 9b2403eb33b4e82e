/*
 * Runs the pause screen. show() also displays the platform feature view and, when
 * GameData.BInterface is set, the gold bag panel with its state refreshed; hide() removes the
 * feature view. UIPauseGetter routes all five pause buttons to one UIbuttonClick handler on either
 * GameStateController or H_GameStateController. That controller is picked from the game mode, or
 * from the current mission outside the endless modes.
 */
using UnityEngine;

public class UIPause : UIBase {

	public UIPauseGetter uiGetter;
	public static UIPause instance;
	
	/// <summary>
	/// Keeps the first instance as the singleton; duplicates only log a warning.
	/// </summary>
	public void Awake()
	{
		if (instance != null && instance != this)
			Debug.LogWarning(instance.name + " instance should be singleton!");
		else
			instance = this;
	}
	
	public override void hide ()
	{
		base.hide ();
		Platform.hideFeatureView();
	}	

	/// <summary>
	/// The created prefab is reset to the parent's origin at unit scale so it lines up under this
	/// transform.
	/// </summary>
	protected override void internalCreateUI()
	{	
		var prefab = creator.createUI(transform, prefabName);
		if (prefab != null)
			uiGetter = prefab.GetComponent<UIPauseGetter>();
		prefab.transform.localPosition = Vector3.zero;		
		prefab.transform.localScale = Vector3.one;	
	}

	protected override MonoBehaviour internalGetUIGetter()
	{
		return uiGetter;
	}	
	
	protected override void internalSetUIGetterNull ()
	{
		uiGetter = null;
	}
	
    /// <summary>
    /// Clears the singleton unconditionally, unlike the main menu, which checks that it is the
    /// stored instance.
    /// </summary>
    public void OnDestroy() {
		instance = null;
	}
	
	protected override void onInternalUIInit ()
	{
		base.onInternalUIInit();
	}	
	
	public override void show ()
	{
		base.show ();	
		Platform.showFeatureView();		
        // isPauseShow is set only on this branch and is never cleared here.
        if (GameData.BInterface)
        {
            GameData.isPauseShow = true;
            uiGetter.GoldBag.SetActive(true);
            uiGetter.GoldBag.GetComponent<GiftBagPage>().UpdateState();
        }
        else {
            uiGetter.GoldBag.SetActive(false);
        }
	}

    public void Start() {
        base.Start();
    }

    
	
	
}
/// <summary>
/// Holds the pause screen's button objects and gold bag panel, and binds the buttons to a game
/// state controller for the object's lifetime.
/// </summary>
public class UIPauseGetter:MonoBehaviour					
{
	public GameObject btResume;
	public GameObject btRestart;
	public GameObject btQuit;
	public GameObject btOption;
	public GameObject btCancel;
    public GameObject GoldBag;

	/// <summary>
	/// Controller choice: ENDLESS_G uses GameStateController and ENDLESS_H uses
	/// H_GameStateController. Any other mode uses GameStateController when
	/// isMissionGunner(currentMission) is true and H_GameStateController otherwise. All five
	/// buttons share the chosen controller's UIbuttonClick.
	/// </summary>
	private void Awake()
	{
        if (GameController.gameMode == GameMode.ENDLESS_G || GameController.gameMode == GameMode.ENDLESS_H)
        {
            if (GameController.gameMode == GameMode.ENDLESS_G)
            {

                UIBase.AddBtnDelegateEvent(btQuit, MonoInstance<GameStateController>.instance.UIbuttonClick);
                UIBase.AddBtnDelegateEvent(btOption, MonoInstance<GameStateController>.instance.UIbuttonClick);
                UIBase.AddBtnDelegateEvent(btRestart, MonoInstance<GameStateController>.instance.UIbuttonClick);
                UIBase.AddBtnDelegateEvent(btResume, MonoInstance<GameStateController>.instance.UIbuttonClick);
                UIBase.AddBtnDelegateEvent(btCancel, MonoInstance<GameStateController>.instance.UIbuttonClick);
            }
            else 
            {
                UIBase.AddBtnDelegateEvent(btQuit, MonoInstance<H_GameStateController>.instance.UIbuttonClick);
                UIBase.AddBtnDelegateEvent(btOption, MonoInstance<H_GameStateController>.instance.UIbuttonClick);
                UIBase.AddBtnDelegateEvent(btRestart, MonoInstance<H_GameStateController>.instance.UIbuttonClick);
                UIBase.AddBtnDelegateEvent(btResume, MonoInstance<H_GameStateController>.instance.UIbuttonClick);
                UIBase.AddBtnDelegateEvent(btCancel, MonoInstance<H_GameStateController>.instance.UIbuttonClick);
            }
        }
        else if (GameController.isMissionGunner(GameData.currentMission))
		{
           
			UIBase.AddBtnDelegateEvent(btQuit, MonoInstance<GameStateController>.instance.UIbuttonClick);
			UIBase.AddBtnDelegateEvent(btOption, MonoInstance<GameStateController>.instance.UIbuttonClick);	
			UIBase.AddBtnDelegateEvent(btRestart, MonoInstance<GameStateController>.instance.UIbuttonClick);
			UIBase.AddBtnDelegateEvent(btResume, MonoInstance<GameStateController>.instance.UIbuttonClick);
			UIBase.AddBtnDelegateEvent(btCancel, MonoInstance<GameStateController>.instance.UIbuttonClick);
		}else{
           
			UIBase.AddBtnDelegateEvent(btQuit, MonoInstance<H_GameStateController>.instance.UIbuttonClick);
			UIBase.AddBtnDelegateEvent(btOption, MonoInstance<H_GameStateController>.instance.UIbuttonClick);	
			UIBase.AddBtnDelegateEvent(btRestart, MonoInstance<H_GameStateController>.instance.UIbuttonClick);
			UIBase.AddBtnDelegateEvent(btResume, MonoInstance<H_GameStateController>.instance.UIbuttonClick);
			UIBase.AddBtnDelegateEvent(btCancel, MonoInstance<H_GameStateController>.instance.UIbuttonClick);	
		}
	}

	/// <summary>
	/// Returns early unless both controller singletons exist, so no removal happens if either is
	/// already gone.
	/// </summary>
	private void OnDestroy()
	{
        if (MonoInstance<GameStateController>.instance == null) {
            return;
        }

        if (MonoInstance<H_GameStateController>.instance == null) {
            return;
        }
        // The branch is chosen again from the current mode and mission. It removes the same
        // delegates Awake added only while those values are unchanged since Awake.
        if (GameController.gameMode == GameMode.ENDLESS_G || GameController.gameMode == GameMode.ENDLESS_H) {
            if (GameController.gameMode == GameMode.ENDLESS_G)
            {

                UIBase.RemoveBtnDelegateEvent(btQuit, MonoInstance<GameStateController>.instance.UIbuttonClick);
                UIBase.RemoveBtnDelegateEvent(btOption, MonoInstance<GameStateController>.instance.UIbuttonClick);
                UIBase.RemoveBtnDelegateEvent(btRestart, MonoInstance<GameStateController>.instance.UIbuttonClick);
                UIBase.RemoveBtnDelegateEvent(btResume, MonoInstance<GameStateController>.instance.UIbuttonClick);
                UIBase.RemoveBtnDelegateEvent(btCancel, MonoInstance<GameStateController>.instance.UIbuttonClick);
            }
            else
            {

                UIBase.RemoveBtnDelegateEvent(btQuit, MonoInstance<H_GameStateController>.instance.UIbuttonClick);
                UIBase.RemoveBtnDelegateEvent(btOption, MonoInstance<H_GameStateController>.instance.UIbuttonClick);
                UIBase.RemoveBtnDelegateEvent(btRestart, MonoInstance<H_GameStateController>.instance.UIbuttonClick);
                UIBase.RemoveBtnDelegateEvent(btResume, MonoInstance<H_GameStateController>.instance.UIbuttonClick);
                UIBase.RemoveBtnDelegateEvent(btCancel, MonoInstance<H_GameStateController>.instance.UIbuttonClick);
            }
        }
        else if (GameController.isMissionGunner(GameData.currentMission))
		{
           
			UIBase.RemoveBtnDelegateEvent(btQuit, MonoInstance<GameStateController>.instance.UIbuttonClick);
			UIBase.RemoveBtnDelegateEvent(btOption, MonoInstance<GameStateController>.instance.UIbuttonClick);	
			UIBase.RemoveBtnDelegateEvent(btRestart, MonoInstance<GameStateController>.instance.UIbuttonClick);
			UIBase.RemoveBtnDelegateEvent(btResume, MonoInstance<GameStateController>.instance.UIbuttonClick);
			UIBase.RemoveBtnDelegateEvent(btCancel, MonoInstance<GameStateController>.instance.UIbuttonClick);
		}else{
          
			UIBase.RemoveBtnDelegateEvent(btQuit, MonoInstance<H_GameStateController>.instance.UIbuttonClick);
			UIBase.RemoveBtnDelegateEvent(btOption, MonoInstance<H_GameStateController>.instance.UIbuttonClick);	
			UIBase.RemoveBtnDelegateEvent(btRestart, MonoInstance<H_GameStateController>.instance.UIbuttonClick);
			UIBase.RemoveBtnDelegateEvent(btResume, MonoInstance<H_GameStateController>.instance.UIbuttonClick);
			UIBase.RemoveBtnDelegateEvent(btCancel, MonoInstance<H_GameStateController>.instance.UIbuttonClick);	
		}
	}
}
