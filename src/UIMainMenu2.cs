/*
 * Drives the main menu. Awake wires the story and endless buttons and asks the SDK to log in. show
 * resets the per-visit flags, after which Update runs one step per frame: first a possible daily
 * bonus popup, then on the next frame a possible endless-mode tutorial hint, and from then on a
 * countdown for the limited time offer. showImp and hideImp toggle the shared UIHead the opposite
 * way from this menu.
 */
using UnityEngine;

public class UIMainMenu2 : UIBase {
    public UIMainMenuGetter2 uiGetter;
    /// <summary>
    /// Awake sets this to the first instance and only logs a warning for others; OnDestroy clears
    /// it.
    /// </summary>
    public static UIMainMenu2 instance = null;

    private bool isLimitedTimeOffer;
    /// <summary>
    /// Last remaining time written to the label; the value -1 forces the next write.
    /// </summary>
    private int remainTimeFlag;
    /// <summary>
    /// This flag and hasHintTutorial are cleared by show and set by Update on the first and second
    /// frames after it.
    /// </summary>
    private bool hasAutoShowDailyBonus;
    private bool hasHintTutorial;

    protected void Awake()
    {
        if (instance != null && instance != this)
        {
            Debug.LogWarning(instance.name + " instance should be singleton!");
        }
        else
        {
            instance = this;
        }

        UIBase.AddBtnDelegateEvent(uiGetter.btEndlessMode, Event_EndlessMode);
        UIBase.AddBtnDelegateEvent(uiGetter.btStoryMode, Event_StoryMode);
        // Each Awake requests a login; this does nothing when the SDK has no activity.
        CytarenSdk.Instance.Login();
    }

    private void OnDisable()
    {
        UIBase.RemoveBtnDelegateEvent(uiGetter.btEndlessMode, Event_EndlessMode);
        UIBase.RemoveBtnDelegateEvent(uiGetter.btStoryMode, Event_StoryMode);
    }

    void OnDestroy()
    {

        UIBase.RemoveBtnDelegateEvent(uiGetter.btEndlessMode, Event_EndlessMode);
        UIBase.RemoveBtnDelegateEvent(uiGetter.btStoryMode, Event_StoryMode);

        instance = null;
    }

    #region BtnEvent
    private void Event_EndlessMode(GameObject button)
    {
        // A locked endless mode shows and animates the hint instead of switching screens.
        if (GameController.isEndlessModeUnlocked())
        {
            MonoInstance<UISwitcher>.instance.changeUI(UIGameMode.instance);
        }
        else
        {
            uiGetter.ojEndlessHint.SetActiveRecursively(true);
            uiGetter.ojEndlessHint.animation.Play();
        }
    }

    private void Event_StoryMode(GameObject button)
    {
        MonoInstance<UISwitcher>.instance.changeUI(UIChapter.instance);
    }
    #endregion

    #region override
    public override void enableUpdate()
    {
        base.enableUpdate();
        Platform.hideFeatureView();
    }

    public override void hideImp()
    {
        base.hideImp();
        UIHead.instance.showImp();
    }

    protected override void internalCreateUI()
    {
        // If creation returns null, uiGetter keeps whatever value it already had.
        GameObject ojUI = creator.createUI(transform, prefabName);
        if (ojUI != null)
        {
            uiGetter = ojUI.GetComponent<UIMainMenuGetter2>();
        }

    }
    protected override MonoBehaviour internalGetUIGetter()
    {
        return uiGetter;
    }
    protected override void internalSetUIGetterNull()
    {
        uiGetter = null;
    }
    public bool isReadyAcceptBackButton()
    {
        // True only once both one-time Update steps have run, that is from the second frame after
        // show.
        return this.hasAutoShowDailyBonus && this.hasHintTutorial;
    }
    public override void onButtonClick(MyButton bt)
    {
    }

    public void refreshTxtTime(string str)
    {
        if (uiGetter != null)
        {
            uiGetter.txtTimeRemain.text = str;
        }
    }


    public override void show()
    {
        base.show();
        uiGetter.ojEndlessHint.SetActive(false);

        hasAutoShowDailyBonus = false;
        hasHintTutorial = false;
        // A remaining time of zero or less hides the offer button and timer, and turns off the
        // countdown step in Update.
        if (Platform.getRemainLimitedTime() <= 0)
        {
            uiGetter.btTimeLimitedOffer.gameObject.SetActive(false);
            uiGetter.txtTimeRemain.gameObject.SetActive(false);
            isLimitedTimeOffer = false;
        }
        else
        {
            isLimitedTimeOffer = true;
            uiGetter.txtTimeRemain.text = UILimitedTimeOfferDialog.instance.getRemainTimeStr(Platform.getRemainLimitedTime());
        }
        // Any remaining time Update compares against is clamped to at least 0, so -1 guarantees
        // the first countdown frame writes the label.
        remainTimeFlag = -1;
        // The static flag limits the full-screen ad to the first menu show of the session, and it
        // appears only if GameData.hasFirstEnterGame is set.
        if(!Platform.hasMainMenuShowFullScreen){
            Platform.hasMainMenuShowFullScreen=true;
            if (GameData.hasFirstEnterGame)
            {
                Platform.showFullScreenSmall();
            }
        }
        
    }
    public override void showImp()
    {
        base.showImp();
        UIHead.instance.hideImp();
    }

    #endregion
    void Update()
    {
        // The else-if chain does one step per frame: frame 1 is the daily bonus check, frame 2 the
        // tutorial hint, and frame 3 onward the countdown.
        if (!hasAutoShowDailyBonus)
        {
            hasAutoShowDailyBonus = true;
            // Platform.hasShowDailyBonus lets the bonus open at most once, however many times the
            // menu is shown.
            if (!Platform.hasShowDailyBonus && Platform.instance.canShowDailyBonus())
            {
                Platform.hasShowDailyBonus = true;
                MonoInstance<UISwitcher>.instance.changeUI(UIDailyBonus.instance);
            }
        }
        else if (!hasHintTutorial)
        {
            hasHintTutorial = true;
            if (GameController.isEndlessModeUnlocked())
            {
                MonoInstance<TutorialController>.instance.onMainMenuShowAndEnlessHint();
            }
        }
        else if (isLimitedTimeOffer)
        {
            int remainTime = Platform.getRemainLimitedTime();
            // When time runs out, the countdown stops and the offer is hidden. The label is still
            // refreshed once with 0: for example, with remainTimeFlag at 1 and the new time at 0,
            // the two values differ and the text is rewritten.
            if (remainTime <= 0)
            {
                remainTime = 0;
                uiGetter.btTimeLimitedOffer.active = false;
                uiGetter.txtTimeRemain.gameObject.active = false;
                isLimitedTimeOffer = false;
            }

            // The label text is rebuilt only when the value changes, not every frame.
            if (remainTimeFlag != remainTime)
            {
                uiGetter.txtTimeRemain.text = UILimitedTimeOfferDialog.instance.getRemainTimeStr(remainTime);
                remainTimeFlag = remainTime;
            }
        }
    }
}
