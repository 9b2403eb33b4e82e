/*
 * Drives the main menu screen. Button handlers are bound when the object is enabled and unbound
 * when it is disabled, and the currency, grenade and landmine counts are refreshed at that time.
 * Each show() resets two one-shot flags. Update then uses the first frame to maybe open the daily
 * bonus and the second to maybe start the endless-mode tutorial hint. Only after both frames does
 * it tick the limited-time offer countdown. hideImp and showImp keep the shared UIHead visible
 * exactly when this menu is hidden.
 */
using UnityEngine;
using System.Collections;

public class UIMainMenu : UIBase
{
	public UIMainMenuGetter2 uiGetter;
	
	/// <summary>
	/// Set by the first Update after show(); together with hasHintTutorial it gates
	/// isReadyAcceptBackButton.
	/// </summary>
	private bool hasAutoShowDailyBonus;
	private bool hasHintTutorial;		
	public static UIMainMenu instance;
	private bool isLimitedTimeOffer;
	/// <summary>
	/// Last remaining-time value written to the label; -1 forces the first countdown pass to write,
	/// since remaining time is clamped to 0 or more.
	/// </summary>
	private int remainTimeFlag;
	private Rename rename;
	public GiftBagPage giftbagpage;

	public bool iscrazytbag = false;
	/// <summary>
	/// Keeps the first instance as the static singleton and only logs a warning for later
	/// duplicates, which stay alive.
	/// </summary>
	protected  void Awake()
	{
		if (instance != null && instance != this)
			Debug.LogWarning(instance.name + " instance should be singleton!");
		else
			instance = this;

		CytarenSdk.Instance.GetScreenType();//获得设备类型，这个要提前获得
	            CytarenSdk.Instance.Login();	
	}

    /// <summary>
    /// Both btnStore and btstoredown open the store. The "more games" button is bound only when
    /// GameData.isHaveMoreGame is set and is otherwise hidden.
    /// </summary>
    private void OnEnable()
    {
        AddBtnDelegateEvent(uiGetter.btEndlessMode, Event_EndlessMode);
        AddBtnDelegateEvent(uiGetter.btStoryMode, Event_StoryMode);
        AddBtnDelegateEvent(uiGetter.btstoredown, Event_EnterStore);
        AddBtnDelegateEvent(uiGetter.btgrenade, Event_grenade);
        AddBtnDelegateEvent(uiGetter.btlandmine, Event_landmine);
        AddBtnDelegateEvent(uiGetter.btcrazybag, event_crazybag);
        AddBtnDelegateEvent(uiGetter.btgoldbag, event_goldbag);
        AddBtnDelegateEvent(uiGetter.btSetting, Event_btSetting);
        AddBtnDelegateEvent(uiGetter.btTimeLimitedOffer, Event_btTimeLimitedOffer);
        AddBtnDelegateEvent(uiGetter.btRanking, Event_btRanking);
        AddBtnDelegateEvent(uiGetter.btnStore, Event_EnterStore);
        if (GameData.isHaveMoreGame)
        {
            uiGetter.btmoregame.SetActive(true);
            AddBtnDelegateEvent(uiGetter.btmoregame, Event_MoreGames);
        }
        else
        {
            uiGetter.btmoregame.SetActive(false);
        }    
        // The rename child is looked up by path on every enable; its ShowTip is used by the
        // locked-feature handlers below.
        rename = transform.FindChild("UIMainMenuGetter/Rename").GetComponent<Rename>();
        rename.gameObject.SetActive(false);
        giftbagpage.gameObject.SetActive(false);
        refreshTitle();
        // Must run before playanim so the gold bag's active state is already decided when the
        // coroutine checks it.
        refreshBag();
		StartCoroutine (playanim ());	
    }

	/// <summary>
	/// Bounces the crazy bag button at once and the gold bag button half a second later, but only
	/// if the gold bag is still active then.
	/// </summary>
	private IEnumerator playanim(){
		uiGetter.btcrazybag.animation.Play ("BounceSlow@");
		yield return new WaitForSeconds (0.5f);
		if(uiGetter.btgoldbag.gameObject.activeSelf)
		uiGetter.btgoldbag.animation.Play ("BounceSlow@");
    }

    /// <summary>
    /// A stored "GoldBag" value of 1 hides the gold bag button. The default 0, or any other value,
    /// shows it.
    /// </summary>
    public void refreshBag() {
        if (PlayerPrefs.GetInt("GoldBag", 0) == 1)
        {
            uiGetter.btgoldbag.SetActive(false);
        }
        else {
            uiGetter.btgoldbag.SetActive(true);
        }
    }

    public void refreshTitle() {
        uiGetter.label_coin.text = GameData.money.ToString();
        uiGetter.label_grenade.text = GameData.handGrenades.ToString();
        uiGetter.label_landmine.text = GameData.landmines.ToString();
    }

	private void OnDisable()
	{
        RemoveBtnDelegateEvent(uiGetter.btEndlessMode, Event_EndlessMode);
        RemoveBtnDelegateEvent(uiGetter.btStoryMode, Event_StoryMode);
        RemoveBtnDelegateEvent(uiGetter.btRanking, Event_btRanking);
        RemoveBtnDelegateEvent(uiGetter.btnStore, Event_EnterStore);
        RemoveBtnDelegateEvent(uiGetter.btstoredown, Event_EnterStore);
        RemoveBtnDelegateEvent(uiGetter.btgrenade, Event_grenade);
        RemoveBtnDelegateEvent(uiGetter.btlandmine, Event_landmine);
        RemoveBtnDelegateEvent(uiGetter.btcrazybag, event_crazybag);
        RemoveBtnDelegateEvent(uiGetter.btgoldbag, event_goldbag);
        RemoveBtnDelegateEvent(uiGetter.btmoregame, Event_MoreGames);
	}	

   

	/// <summary>
	/// Unbinds three of the handlers bound in OnEnable and clears the singleton only if it still
	/// points at this object.
	/// </summary>
	private void OnDestroy()
	{        
		RemoveBtnDelegateEvent(uiGetter.btRanking, Event_btRanking);
        RemoveBtnDelegateEvent(uiGetter.btEndlessMode, Event_EndlessMode);
        RemoveBtnDelegateEvent(uiGetter.btStoryMode, Event_StoryMode);
		if (instance == this)
			instance = null;		
	}

    /// <summary>
    /// Moves the endless-mode button over the scene object named "Cube". It projects that object to
    /// screen space with the main camera, then back into world space with the camera two parents
    /// up, at a fixed depth of 1.2.
    /// </summary>
    void SetTestPos()
    {
        GameObject star = GameObject.Find("Cube").gameObject;
        Vector3 screenPos = Camera.main.WorldToScreenPoint(star.transform.position);
        screenPos.z = 1.2f;
        Camera ui_Camear = transform.parent.parent.GetComponent<Camera>();
        Vector3 ui_pos = ui_Camear.ScreenToWorldPoint(screenPos);
        uiGetter.btEndlessMode.transform.position = ui_pos;
        Vector3 ui_pos2 = ui_Camear.WorldToScreenPoint(uiGetter.btEndlessMode.transform.position);
        uiGetter.btEndlessMode.transform.position = ui_Camear.ScreenToWorldPoint(ui_pos2);
        Debug.Log("_ui_pos==" + ui_pos + "_ui_pos2===" + ui_pos2 + "_screenPos========" + screenPos + "endpos==" + uiGetter.btEndlessMode.transform.position);
    }

    /// <summary>
    /// Item purchase requires at least one unlocked mission; otherwise a tip is shown instead of
    /// opening the item store.
    /// </summary>
    void Event_grenade(GameObject btn) {
       if (GameData.unlockedMission < 1)
       {
		   rename.ShowTip("完成第一个任务才可以购买道具哦!");	
        }
        else {
            UIItemStoreDialog.instance.mainpageshow(ItemType.HAND_GRENADE);        
        }
    }

    /// <summary>
    /// Both bag buttons open the same gift bag page; iscrazytbag records which one was pressed,
    /// true for the crazy bag.
    /// </summary>
    void event_crazybag(GameObject btn) {
        iscrazytbag = true;
        giftbagpage.gameObject.SetActive(true);

    }
    void event_goldbag(GameObject btn) {
        iscrazytbag = false;
        giftbagpage.gameObject.SetActive(true);
    }

    void Event_landmine(GameObject btn) {
        if (GameData.unlockedMission < 1)
        {
			rename.ShowTip("完成第一个任务才可以购买道具哦!");	
        }
        else
        {
            UIItemStoreDialog.instance.mainpageshow(ItemType.LANDMINE);
        }
    }

    private void Event_EndlessMode(GameObject button) {

        if (GameController.isEndlessModeUnlocked())
        {
            MonoInstance<UISwitcher>.instance.changeUI(UIGameMode.instance);
        }
        else {
			rename.ShowTip("完成第二个任务解锁无尽模式");	
        }
        
    }
    private void Event_EnterStore(GameObject button)
    {
        UIStore.instance.isDialog = false;
        MonoInstance<UISwitcher>.instance.changeUI(UIStore.instance);

    }
    private void Event_StoryMode(GameObject button)
    {
        MonoInstance<UISwitcher>.instance.changeUI(UIChapter.instance);
    }

	/// <summary>
	/// Ranking needs endless mode unlocked and a non-empty saved player name. If the name is empty,
	/// the rename object is shown and the ranking screen is not opened.
	/// </summary>
	private void Event_btRanking(GameObject button)
	{        
		if (GameController.isEndlessModeUnlocked()) {
			if (string.IsNullOrEmpty(PlayerPrefs.GetString(GameData.SELF_NAME)))
			{	
				uiGetter.OjRename.SetActive(true);
				return;
			}
			MonoInstance<UISwitcher>.instance.changeUI(UIRanking.instance);
		} else {
			rename.ShowTip("解锁无尽模式才可显示排行榜数据哦！");		
		}	
	}
    
    void Event_MoreGames(GameObject button)
    {
        CytarenSdk.Instance.MoreGame();        
    }
    
    void Event_btRate(GameObject button)
	{        
		Platform.rating();
	}
	
	void Event_btSetting(GameObject button)
	{
        MonoInstance<UISwitcher>.instance.changeUI(UISetting.instance);
	}
	
	void Event_btTimeLimitedOffer(GameObject button)
	{
		MonoInstance<UISwitcher>.instance.changeUI(UILimitedTimeOfferDialog.instance);
	}
	
	public override void enableUpdate()
	{
		base.enableUpdate();		
		Platform.hideFeatureView();
	}   
	
	/// <summary>
	/// Hiding the menu shows the shared head UI, and showing it hides that UI again.
	/// </summary>
	public override void hideImp()
	{
		base.hideImp();
		UIHead.instance.showImp();		
	}
	
	public override void showImp()
	{
		base.showImp ();
		UIHead.instance.hideImp();
	}
	
	/// <summary>
	/// If the prefab cannot be created, uiGetter keeps whatever value it had before.
	/// </summary>
	protected override void internalCreateUI()
	{	
		var prefab = creator.createUI(transform, prefabName);		
        if (prefab != null)
        {
            uiGetter = prefab.GetComponent<UIMainMenuGetter2>();
        }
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
	/// True only once Update has run both one-shot steps after the latest show().
	/// </summary>
	public bool isReadyAcceptBackButton()
	{
		return hasAutoShowDailyBonus && hasHintTutorial;
	}
	
	public override void onButtonClick(MyButton bt)
	{
	}
	
	/// <summary>
	/// Null-safe because the getter can be cleared through internalSetUIGetterNull.
	/// </summary>
	public void refreshTxtTime(string str)
	{
        if (uiGetter != null) {
            uiGetter.txtTimeRemain.text = str;
        }
	}
	
	public override void show()
	{
		base.show();
		uiGetter.ojEndlessHint.SetActive(false);
		// Resetting both flags makes Update repeat the daily-bonus and tutorial checks each time
		// the menu is shown.
		hasAutoShowDailyBonus = false;
		hasHintTutorial = false;		
				
		// An offer with no time left hides its button and label, and the countdown stays off.
		if (Platform.getRemainLimitedTime() <= 0) {			
			uiGetter.btTimeLimitedOffer.gameObject.SetActive(false);
			uiGetter.txtTimeRemain.gameObject.SetActive(false);
			isLimitedTimeOffer = false;	
		} else {			
			isLimitedTimeOffer = true;
			uiGetter.txtTimeRemain.text = UILimitedTimeOfferDialog.instance.getRemainTimeStr(Platform.getRemainLimitedTime());
		}
		
		remainTimeFlag = -1;
		// The full-screen popup is tried once per Platform flag. The flag is set even when
		// hasFirstEnterGame is false, so later shows skip it either way.
		if (!Platform.hasMainMenuShowFullScreen) {
			Platform.hasMainMenuShowFullScreen = true;
		if(GameData.hasFirstEnterGame){
			Platform.showFullScreenSmall();
		  }	

		}
	}
	
	void Update ()
	{
		// Only one one-shot step runs per frame, so the daily bonus check and the tutorial hint
		// land on separate frames.
		if (!hasAutoShowDailyBonus) {
			hasAutoShowDailyBonus = true;
			if (!Platform.hasShowDailyBonus && Platform.instance.canShowDailyBonus()) {
				Platform.hasShowDailyBonus = true;
				MonoInstance<UISwitcher>.instance.changeUI(UIDailyBonus.instance);
			}
			return;
		}
		 
		if (!hasHintTutorial) {
			hasHintTutorial = true;
			if (GameController.isEndlessModeUnlocked()) {
				MonoInstance<TutorialController>.instance.onMainMenuShowAndEnlessHint();
			}
			return;
		}
		
		// Example: remaining time 125 with flag -1 writes the label and sets the flag to 125.
		// Later frames still at 125 skip the write. At 0 or below, the button and label are
		// hidden, the countdown stops, and the label is written once with 0.
		if (isLimitedTimeOffer) {
			int remainTime = Platform.getRemainLimitedTime();
			if (remainTime <= 0) {
				remainTime = 0;
				uiGetter.btTimeLimitedOffer.gameObject.active = false;
				uiGetter.txtTimeRemain.gameObject.active = false;
				isLimitedTimeOffer = false;
			}
			
			if (remainTimeFlag != remainTime) {
				uiGetter.txtTimeRemain.text = UILimitedTimeOfferDialog.instance.getRemainTimeStr(remainTime);
				remainTimeFlag = remainTime;
			}
		}
	}
    
}


/// <summary>
/// Serialized references to the main menu's buttons, hint object and countdown label, assigned in
/// the inspector.
/// </summary>
public class UIMainMenuGetter:MonoBehaviour					
{
	public MyButton btStoryMode;
	public MyButton btEndlessMode;
	public MyButton btSetting;
	public MyButton btMoreGames;
	public MyButton btRate;
	public MyButton btTimeLimitedOffer;
	public GameObject ojEndlessHint;
	public GUIText txtTimeRemain;
	public GameObject ojSetting_Rate;
}
