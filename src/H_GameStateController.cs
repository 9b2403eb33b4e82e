/*
 * Runs one highway driving session: it chooses day or night and endless or career mode on Awake,
 * builds the state machine in Start, and passes button clicks, back presses and per-frame updates
 * to whichever state is current. During play, onBonus rolls drops. Money, grenades and landmines
 * are added to the run totals at once, while health bags, ammo and speed-up wait in a queue that
 * Update drains when each fly-in animation ends. onGameOver sets hasOver and, two seconds later,
 * gameoverImp either scores the level and shows the result screen or offers to save the player.
 * The run totals (moneyAdd and the rest) stay local until H_GameStateOver adds them to GameData.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class H_GameStateController : MonoInstance<H_GameStateController>
{

    #region public members

    public bool isEndless;
    public int endlessStage;
    public int moneyAdd;
    public int healthBagsAdd;
    public int handGrenadeAdd;
    public int landmineAdd;
    public UIBase[] uiList;
    public StateMachine<H_GameStateController> stateMachine;
    public bool hasPassedThisLevel;
    public bool isPauseGame = false;
    public bool isPauseGameProgress = false;
    public bool isLockBackButton = false;
    public bool isShowItemStore = false;
    public  GameObject  ojFog;
    public bool hasResultAnimOver;
    public int buySpeedUpCount;
    public int saveMeCount;
    public AnimationCurve curveCarRaiseAccelerate2Angle;
    public AnimationCurve curveCarRaiseSpeed2Power;
    public AnimationCurve curveCarRaiseXOffset;
    public AnimationCurve curveCarSteerFactor;
    /// <summary>
    /// Built in Awake from curveCarSteerFactor with the arguments 100 and true; only the raw
    /// AnimationCurve is set in the inspector.
    /// </summary>
    public MyCurve mCurveCarSteerFactor;
    //是否胜利或实败
    public bool hasOver;
    //开启夜晚模式
    public bool isNightMode;

    private MyButton.ButtonEvent onBtUp;
    private MyButton.ButtonEvent onBtDown;
    /// <summary>
    /// Day/night flag per endless stage (1 day, 2 night). onNewStage picks an entry with
    /// endlessStage modulo the length, so the pattern repeats every Length stages. It stays null in
    /// career mode, which makes onNewStage do nothing.
    /// </summary>
    private int[] endlessNightModeFlagList;
    #endregion
  
 
    private MyButton.ButtonEvent onBtClick;
    public Camera bounscamera;
    /// <summary>
    /// Seconds of scaled time counted by UpdatePropBag. It does not grow while timeScale is 0 or
    /// once hasOver is set.
    /// </summary>
    private float H_gametime;
    //新控制器中按钮点击的相关接口
    #region buttonGetSth

    private List<float> remainTimeList = new List<float>();
    /// <summary>
    /// remainTimeList, bonusAddCountList, btList and bonusTypeList form one queue of deferred
    /// bonuses. An entry lives at the same index in all four lists, so they must always be added to
    /// and removed from together.
    /// </summary>
    private List<int> bonusAddCountList = new List<int>();

    
    #endregion buttonGetSth
    

    #region notDoubleTapRects
    /// <summary>
    /// Given as fractions of the screen (30% wide, 25% high, at the left and right edges) until
    /// Start scales them to pixels once. Only then does isInDoubleTapRect compare them with pixel
    /// touch positions.
    /// </summary>
    Rect[] notDoubleTapRects = new Rect[]
    {
    	new Rect(0.0f, 0.0f, 0.3f, 0.25f),
    	new Rect(0.7f, 0.0f, 0.3f, 0.25f),
    } ;
    
    List<GameObject> btList = new  List<GameObject>();
    List<BonusType> bonusTypeList = new  List<BonusType>();
    /// <summary>
    /// Static, so it lives across scenes; Start sets it back to 0. While it is above zero, onBonus
    /// drops every new SPEED_UP roll.
    /// </summary>
    public static int speedupamount = 0; 
    #endregion notDoubleTapRects
    /// <summary>
    /// Queues a bonus that takes effect after time seconds, which is the length of its fly-in
    /// animation. Update sends it to onButtonGetSth when its timer runs out.
    /// </summary>
    void addButtonGetSth(BonusType type, int count, GameObject bt, float time)
    {
        bonusTypeList.Add(type);
        bonusAddCountList.Add(count);
        btList.Add(bt);
        remainTimeList.Add(time);
    }


    void  OnDisable()
    {
    }

    void Awake()
    {
        base.Awake();
        
         // Builds the steer-factor curve with MyCurve from the inspector curve.
         mCurveCarSteerFactor = new  MyCurve(curveCarSteerFactor, 100, true);


        foreach (UIBase ui in  uiList)
        {
            // Gives every UI in uiList the same three delegates, so button events from any screen
            // reach this controller.
            ui.registerExternalButtonEvent(onBtClick, onBtDown, onBtUp);
        }

        if (!isEndless)
        {
            // isEndless can be ticked in the scene or forced on here by the global game mode;
            // nothing turns it off.
            if (GameController.gameMode == GameMode.ENDLESS_H)
            {
                isEndless = true;
            }
        }

        if (isEndless)
        {
            DataParser.parseEndless_Highway();
            // 1: day; 2: night
            endlessNightModeFlagList = MathHelper.getRandomNoRepeatNums(3);
            if (endlessNightModeFlagList[0] == 2)
            {
                isNightMode = true;
            }
            else
            {
                isNightMode = false;
            }
        }
        else
        {
            // Career night mode comes from the per-mission table, indexed by the current career
            // level.
            isNightMode = GameController.missionNightModeList[GameController.getCareerLevel()];
        }

        GameData.hasFirstEnterGame = true;
        hasOver = false;
        // hasOver is cleared and zombie data is set up before the first frame, so the prop-bag
        // timer in Update can run from the start.
        H_Data.initZombie();

        if (isEndless)
        {
            Platform.flurryEvent_onEnterHighwayEndless();
        }
        else
        {
            Platform.flurryEvent_onEnterHighway(GameController.getCareerLevel());
        }
    }



   /// <summary>
   /// Puts the run back in play after a save-me or failed-screen continue. It resets the camera,
   /// car and gun, returns to the Playing state and UI, and clears blocks and zombies near the car
   /// so the player does not die again at once. Clearing hasOver lets the prop-bag timer run again.
   /// </summary>
   public void continueGame()
    {
        MonoInstance<H_CameraController>.instance.backToOrigin();
        MonoInstance<H_Car>.instance.reset();
        stateMachine.changeState(H_GameStatePlaying.getInstance());
        MonoInstance<UISwitcher>.instance.changeUI(H_UIPlaying.instance);
        // The car is left disabled after the switch to Playing.
        MonoInstance<H_Car>.instance.enabled = false;
        //清理处理进行中的逻辑
        MonoInstance<H_ZombieCreator>.instance.leftCreatedCount = 0;
        MonoInstance<H_ZombieCreator>.instance.rihgtCreatedCount = 0;

        MonoInstance<H_Gun>.instance.reset();

        MonoInstance<H_RoadBlockCreator>.instance.clearNearCarBlock();
        MonoInstance<H_ZombieCreator>.instance.clearNearCarZombie();

        MonoInstance<H_Collector>.instance.enabled = true;
        hasOver = false;
    }


    /// <summary>
    /// The fog's guiTexture.enabled state stands for whether it is showing, so each animation plays
    /// only on a real change. Fog is shown by day and hidden at night.
    /// </summary>
    public void enableFog(bool isEnable)
    {
        if (isEnable)
        {
            if (!ojFog.guiTexture.enabled)
                ojFog.animation.Play("ui_fog_show");
        }
        else
        {
            if (ojFog.guiTexture.enabled)
                ojFog.animation.Play("ui_fog_hide");
        }
    }


    /// <summary>
    /// Called by Invoke two seconds after onGameOver. A passed career level is scored here. After
    /// that, a passed level goes to the Over state and result UI; a failed one goes to the SaveMe
    /// state and dialog.
    /// </summary>
    void gameoverImp()
    {
        if (hasPassedThisLevel && !isEndless)
        {
            Platform.flurryEvent_onExitHighway(GameController.getCareerLevel(), true);
            
            UIGameComplete.instance.currentMission = GameController.getCareerLevel();
            // missioncompletetimes was already raised in onGameOver, so the bonus shrinks on each
            // clear. For example, a 3000 bonus gives 3000/1 on the first clear and 3000/2 = 1500
            // on the second. It matches the figure the hint text showed.
            moneyAdd += GameController.missionBonusList[GameController.getCareerLevel()]/GameController.missioncompletetimes[GameController.getCareerLevel()];
            MonoInstance<H_TaskSystem>.instance.onEndGame();
            // One star for passing plus one per finished task; at three stars the free lottery is
            // granted, once per mission.
            int starCount = MonoInstance<H_TaskSystem>.instance.getCurrentCompleteCount() + 1;

            if (starCount == 3 && !GameController.hasCurrentMissionFreeLottery())
            {
                GameData.remainRotateTableCount++;
                GameController.useCurrentMissionFreeLottery();
                UIGameComplete.instance.willShowFreeLottery = true;
            }
            GameController.completeCurrentMission(starCount);
            UIGameComplete.instance.setStarCount(starCount);
            UIGameComplete.instance.refreshTasks(MonoInstance<H_TaskSystem>.instance.getCurrentTaskShortNames(), MonoInstance<H_TaskSystem>.instance.getCurrentTaskProgressStrs(), MonoInstance<H_TaskSystem>.instance.getCurrentTaskCompleteFlags());

            UIGameComplete.instance.refreshResultStat((int)MonoInstance<H_Taximeter>.instance.distance, MonoInstance<H_Collector>.instance.totalKilledZombieCount,
                moneyAdd, healthBagsAdd, handGrenadeAdd, landmineAdd);
        }


        if (hasPassedThisLevel)
        {
            stateMachine.changeState(H_GameStateOver.getInstance());
            MonoInstance<UISwitcher>.instance.changeUI(UIGameComplete.instance);
            if (GameData.unlockedMission > 2)
            {
                // The gift bag coroutine starts only once more than two missions are unlocked.
                StartCoroutine(showBag());
            }
        }
        else
        {
            stateMachine.changeState(H_GameStateSaveMe.getInstance());
            UISureDialog.instance.isAddToUIStack = true;
            UISureDialogGetter.SetFuHuoType();
            UISureDialog.instance.uiGetter.transform.GetComponent<TweenScale>().to = new Vector3(1f, 1f, 1f);
            // The save-me dialog's buttons come back through UIbuttonClick into the SaveMe state.
            UISureDialog.instance.showSureDialog1(GameTextDes.Instance.text_savemebag, UIbuttonClick, false, true, true);
        }
    }
    public IEnumerator showBag()
    {
        // WaitForSeconds uses scaled time, so this delay stops while the game is paused.
        yield return new WaitForSeconds(3.5f);
        // Flips the flag on each call unless the GoldBag pref is 1, which keeps it true. For
        // example, false becomes true, and true becomes false when the pref is 0.
        UIGameComplete.iscrazybag = PlayerPrefs.GetInt("GoldBag", 0) == 1 || (!UIGameComplete.iscrazybag);
        
        UIGameComplete.instance.Propbag.SetActive(true);
    }

    public int getSaveMePrice()
    {
        return GameController.getSaveMePrice(saveMeCount);
    }

    public int getSpeedUpPrice()
    {
        // Goes up by 1500 per purchase this run: 1000, then 2500, then 4000. reset sets
        // buySpeedUpCount back to 0.
        return (buySpeedUpCount *1500) + 1000;
    }


    /// <summary>
    /// Returns false only when on-screen button control is on and the touch is inside one of the
    /// corner rects, so taps on those buttons are not read as double taps. In every other case it
    /// returns true.
    /// </summary>
    public bool isInDoubleTapRect(Vector2 touchPos)
    {
        if (GameData.isHighwayButtonCtrl)
        {
            for (int i = 0; i < notDoubleTapRects.Length; ++i)
            {
                if (MathHelper.isInRect(notDoubleTapRects[i], touchPos))
                {
                    return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// The focus argument is not checked, so the home-press handler runs on both gaining and losing
    /// focus. The null check covers a focus event that comes before Start has created the state
    /// machine.
    /// </summary>
    private void OnApplicationFocus(bool focus)
    {
        if (stateMachine != null && GameController.isHomePressPauseGame && !isLockBackButton)
        {
            stateMachine.handleHomePress();
        }
    }

    /// <summary>
    /// Reads the payment result JSON. Only code "0" applies the purchase: it adds speed through
    /// newaddSpeed(10), resumes the game, leaves the purchase UI, counts the buy for
    /// getSpeedUpPrice and hides the speed-up button. Codes "1" and "2" change nothing.
    /// </summary>
    private  void  payResults(string result )
    {
        SFJSONObject json = new SFJSONObject(result);
        string code = (string)json.get("result");
        string cParams = (string)json.get("customParams");
 
        if (code == "0")
        {
            //购买成功
            MonoInstance<H_Car>.instance.newaddSpeed(10);
            MonoInstance<H_GameStateController>.instance.resumeGame();
            MonoInstance<UISwitcher>.instance.backToLastUI();
            MonoInstance<H_GameStateController>.instance.buySpeedUpCount++;
            H_UIPlaying.instance.uiGetter.speedup_OBJ.SetActive(false);
        }
        else if (code == "1")
        {
            //购买失败

        }
        else if (code == "2")
        {
            //取消购买
        }
    }
    /// <summary>
    /// Same result parsing as payResults; only code "0" leads on, to Onsuccesspay.
    /// </summary>
    private void payResult(string result)
    {
        SFJSONObject json = new SFJSONObject(result);
        string code = (string)json.get("result");
        string cParams = (string)json.get("customParams");

        if (code == "0")
        {
            //购买成功
            Onsuccesspay();
            
        }
        else if (code == "1")
        {
            //购买失败

        }
        else if (code == "2")
        {
            //取消购买

        }

    }
    /// <summary>
    /// Grants a paid revive: it continues the run, adds items through AddItems(10, 10, 10), saves
    /// at once and reports the payment to Umeng analytics.
    /// </summary>
    public void Onsuccesspay()
    {
        MonoInstance<H_GameStateController>.instance.continueGame();
        GameController.AddItems(10, 10, 10);
        GameData.saveAllData();
        Umeng.GA.Pay(GameData.ResurgenceBagCash, Umeng.GA.PaySource.Android, GameData.ResurgenceBag, 1, GameData.ResurgenceBagCash);
    }
    /// <summary>
    /// worldPos goes from world space to main-camera screen space, then to bounscamera world space
    /// at depth 1.2, so the hints appear over the UI where the drop happened. Each index i rolls on
    /// its own and also serves as the BonusType, so both arrays must follow the enum order.
    /// </summary>
    public void onBonus(Vector3 worldPos, float[] bonusProbabilityList, Vector2[] bonusCountRangeList)
    {
        worldPos = Camera.main.WorldToScreenPoint(worldPos);
        worldPos.z = 1.2f;
        worldPos = bounscamera.ScreenToWorldPoint(worldPos);

        int bonusCount = 0;
        for (int i = 0; i < bonusProbabilityList.Length; ++i)
        {
            
            if (MathHelper.isProbabilityTrue(bonusProbabilityList[i]))
            {
                GameObject bonusObj = MonoInstance<FactoryController>.instance.create(ObjectType.UI_BONUS_HINT, worldPos);
                    
                UIBonusHint bonusHint = bonusObj.GetComponent<UIBonusHint>();
                if (bonusHint != null)
                {
                    
                    Vector2 countRange = bonusCountRangeList[i];
                    float countF = Random.Range(countRange.x, countRange.y);
                    int count = Mathf.RoundToInt(countF);

                    // 经典任务平分
                    if (GameController.gameMode == GameMode.CAREER)
                    {
                        // In career mode the count is split by the number of clears plus one and
                        // rounded up. For example, 7 with one past clear gives 7/2 = 3 remainder
                        // 1, so 4. A count of 0 stays 0.
                        int missionCompleteTimes = GameController.missioncompletetimes[GameController.getCareerLevel()];
                        missionCompleteTimes++;
                        int quotient = count / missionCompleteTimes;
                        int remainder = count % missionCompleteTimes;
                        if (remainder > 0)
                        {
                            count = quotient + 1 ;
                        }
                        else
                        {
                            count = quotient ;
                        }

                    }
                    
                    bonusHint.setAddCount(count);
                    bonusHint.setBonusType((BonusType)i);
                    
                    float time = 1f;
                    switch ((BonusType)i)
                    {
                        case BonusType.MONEY:
                            moneyAdd += count;
                            bonusHint.playAnim();
                            // bonusCount counts the hints placed so far this call, so later
                            // grenade and landmine hints shift 0.05 per earlier hint and do not
                            // overlap.
                            bonusCount++;
                            break;
                        case BonusType.HEALTH_BAG:
                             // Health bags are not added yet; the queue adds them when the hint
                             // reaches the button.
                             time = bonusHint.playAnim(H_UIPlaying.instance.uiGetter.btHealthAdd.transform.position);
                            addButtonGetSth((BonusType)i, count, H_UIPlaying.instance.uiGetter.btHealthAdd, time);
                            break;
                        case BonusType.HAND_GRENADE:
                            handGrenadeAdd += count;
                            bonusHint.playAnim();
                            if (bonusCount != 0)
                            {
                                bonusHint.transform.position += Vector3.right * bonusCount * 0.05f;
                            }
                            bonusCount++;
                            break;
                        case BonusType.LAND_MINE:
                            if (bonusCount != 0)
                            {
                                bonusHint.transform.position += Vector3.right * bonusCount * 0.05f;
                            }
                            landmineAdd += count;
                            bonusHint.playAnim();
                            break;
                        case BonusType.AMMO:
                            // Ammo uses the unrounded roll as a percentage clamped to 1..100. For
                            // example, 0.25 gives 25, and onButtonGetSth later adds 25/100 = 0.25
                            // progress.
                            count = (int)(countF * 100);
                            count = Mathf.Clamp(count, 1, 100);
                            bonusHint.setAddPercent(count);
                             time = bonusHint.playAnim(H_UIPlaying.instance.uiGetter.imgCollectProgress.transform.position);
                            addButtonGetSth((BonusType)i, count, null, time);
                            break;
                        case BonusType.SPEED_UP:
                            // Only one speed-up is queued while speedupamount is at or below zero;
                            // after that, further SPEED_UP rolls create a hint but add nothing.
                            if (speedupamount <= 0)
                            {
                                time = bonusHint.playAnim(H_UIPlaying.instance.uiGetter.btSpeedUp.transform.position);
                                addButtonGetSth((BonusType)i, count, H_UIPlaying.instance.uiGetter.btSpeedUp, time);
                                speedupamount++;
                            }
                            break;
                    }
                }
            }
        }
        

    }


    /*
     * * button part
     */
    public void  UIbuttonClick(GameObject bt)
    {
        stateMachine.handleButtonClick(bt);
    }

    /// <summary>
    /// A single callback for both press and release; the flag decides which state handler gets the
    /// button.
    /// </summary>
    public void onButtonDown(GameObject bt, bool ispressed)
    {
        if (ispressed)
        {
            stateMachine.handleButtonDown(bt);
        }
        else
        {
            stateMachine.handleButtonUp(bt);
        }
    }

    /// <summary>
    /// Applies a queued bonus once its fly-in animation ends. The health bag count shown is the
    /// saved total plus this run's gains.
    /// </summary>
    void onButtonGetSth(BonusType type, int count, GameObject bt)
    {
        switch (type)
        {
            case BonusType.HEALTH_BAG:
                healthBagsAdd += count;
                H_UIPlaying.instance.refreshHealthBagNum(GameData.healthBags + healthBagsAdd);
                break;
            case BonusType.AMMO:
                MonoInstance<H_Collector>.instance.addAmmoProgress(count/100f);
                break;
            case BonusType.SPEED_UP:
                MonoInstance<H_Car>.instance.addSpeedUp(count);
                break;
        }

        if (bt != null)
        {
            bt.animation.Play("button_get_sth");
        }
    }


    void onButtonUp(GameObject bt)
    {
        stateMachine.handleButtonUp(bt);
    }
    /// <summary>
    /// Set as GameController.onBuyMoney in Start. It writes straight to the saved money and saves
    /// at once, outside the run totals.
    /// </summary>
    public void onBuyMoney(int _money)
    {
        GameData.money += _money;

        GameData.saveAllData();

        UIStore.instance.refreshMoney(GameData.money);
        UIItemStoreDialog.instance.refreshMoney(GameData.money);

        //audio
        AudioController.instance.play(AudioType.GET_MONEY);
    }



    /// <summary>
    /// hasOver is set at once, which stops the prop-bag timer. The result screen follows two
    /// seconds later through gameoverImp.
    /// </summary>
    public void onGameOver(bool hasPassed)
    {
        hasOver = true;
        hasPassedThisLevel = hasPassed;
        Invoke("gameoverImp", 2f);
        if (hasPassed)
        {
            //如果成功
            AudioController.instance.play(AudioType.MISSION_SUC);
            
            string s_text_mission_complete = GameTextDes.Instance.text_mission_complete;
            string s_text_bonus = GameTextDes.Instance.text_bonus;
            string completeBonus = s_text_mission_complete+" "+ s_text_bonus + "\n";
            // Raised before the hint is built, so the figure shown matches the division
            // gameoverImp uses later. For example, with a count of 0 it becomes 1, and the full
            // bonus is shown.
            GameController.missioncompletetimes[GameController.getCareerLevel()]++;
            MonoInstance<InfoHintController>.instance.showTxt(completeBonus + "+" + GameController.missionBonusList[GameController.getCareerLevel()] / GameController.missioncompletetimes[GameController.getCareerLevel()], 1.5f);
        }
    }

    /// <summary>
    /// Switches lighting only when the flag for this stage differs from the current mode. Night
    /// hides the fog and day shows it. For example, with 3 entries, stage 4 reads entry 1.
    /// </summary>
    public void onNewStage()
    {
        if (endlessNightModeFlagList != null &&
            endlessNightModeFlagList.Length > 0)
        {
            if (endlessNightModeFlagList[endlessStage % endlessNightModeFlagList.Length] == 2)
            {
                if (!isNightMode)
                {
                    MonoInstance<NightMode>.instance.startLerpDay2Night();
                    enableFog(false);
                }

                isNightMode = true;
            }
            else
            {
                if (isNightMode)
                {
                    MonoInstance<NightMode>.instance.startLerpNight2Day();
                    enableFog(true);
                }

                isNightMode = false;
            }
        }
    }

    /// <summary>
    /// Set as UIGameComplete's end-of-animation callback. It lets input through again. It opens the
    /// limited-time offer if one is pending, and otherwise the rate dialog. Each flag is cleared
    /// once used, so each opens only once.
    /// </summary>
    void onResultAnimEnd()
    {
        if (GameController.isLog)
        {
            Debug.Log("onResultAnimEnd");
        }
        UIWidgets.isAllIgnoreInput = false;
        hasResultAnimOver = true;
        
        //自动弹主界面限时礼包
        if (GameController.willAutoShowLimitedTimeOffer)
        {
            MonoInstance<UISwitcher>.instance.changeUI(UILimitedTimeOfferDialog.instance);
            GameController.willAutoShowLimitedTimeOffer = false;
        }
        else
        {
            //自动弹跳评价
            if (GameController.willAutoShowRateDialog)
            {
                GameController.willAutoShowRateDialog = false;
                MonoInstance<UISwitcher>.instance.changeUI(UIRateDialog.instance);
            }
        }
       
        // 教程动画
        MonoInstance<TutorialController>.instance.onGameComplete();

        // 显示可解锁项
        UIGameComplete.instance.showUnlockHint(GameController.endGameUnlockHint);
    }


    void onResultAnimStart()
    {
        if (GameController.isLog)
        {
            Debug.Log("onResultAnimStart");
        }
        // Blocks all widget input for the length of the result animation; onResultAnimEnd or
        // H_GameStateOver's tap skip ends it.
        hasResultAnimOver = false;
        UIWidgets.isAllIgnoreInput = true;
    }

    public void pauseGame()
    {
		// With timeScale at 0, Time.deltaTime is 0, so the bonus queue and prop-bag timer in
		// Update stop until resumeGame.
		Time.timeScale = 0.000f;
        H_Car.instance.enabled = false;
        isPauseGame = true;
    }



    /// <summary>
    /// Resets every highway system and the per-run totals, the purchase counters and the endless
    /// stage to zero.
    /// </summary>
    public void reset()
    {
        MonoInstance<H_ZombieCreator>.instance.reset();
        MonoInstance<H_RoadBlockCreator>.instance.reset();
        MonoInstance<H_Car>.instance.reset();
        MonoInstance<H_Gun>.instance.reset();
        MonoInstance<H_Taximeter>.instance.reset();
        MonoInstance<H_Collector>.instance.reset();
        H_UIPlaying.instance.stopFlashProgress();
        MonoInstance<H_SectionController>.instance.reset();
        Camera.main.animation.Stop();
        Camera.main.transform.localPosition = Vector3.zero;

        handGrenadeAdd = 0;
        landmineAdd = 0;
        moneyAdd = 0;
        healthBagsAdd = 0;
        buySpeedUpCount = 0;
        saveMeCount = 0;
        endlessStage = 0;
        hasOver = false;
    }

    public void resumeGame()
    {
        Time.timeScale = 1f;
        H_Car.instance.enabled = true;
        isPauseGame = false;
    }

    public void showSpeedUpPurcaseSure()
    {
        UISureDialog.instance.isAddToUIStack = true;
        UISureDialog.instance.uiGetter.transform.GetComponent<TweenScale>().to = new Vector3(0.8f, 0.8f, 1f);

        // The dialog's answer goes to UIbuttonClick and is handled by the current state.
        UISureDialog.instance.showSureDialog1("氮气用完,现金不足,是否花费6元增加[ff0000]10[-]次的加速机会?", UIbuttonClick, true, false, true);
    }
    


    void Start()
    {
        // The static counter would otherwise carry over from an earlier scene.
        speedupamount = 0;
        GameController.isHmode = true;

        
        // Created here, not in Awake, so Update and OnApplicationFocus rely on Start having run;
        // OnApplicationFocus checks for null.
        stateMachine = new StateMachine<H_GameStateController>(this);
        stateMachine.initState(H_GameStatePrepare.getInstance());
        //disable all UI first
        MonoInstance<UISwitcher>.instance.initUI(UIPrepare.instance);
        MonoInstance<TutorialController>.instance.onHighwayEnter();

        //bind event
        GameController.onBuyMoney = onBuyMoney;
        H_UIPlaying.instance.refreshHealthBagNum(GameData.healthBags);

        // Only career levels load tasks. The task list stays hidden while the welcome tutorial is
        // pending and tutorials are on.
        if (!isEndless)
        {
            H_LevelData levelData = MonoInstance<H_SectionController>.instance.levelData;
            MonoInstance<H_TaskSystem>.instance.init(levelData.levelTaskIndexList, levelData.levelTaskConditionList);
            if (!GameController.isAddTutorial || MonoInstance<TutorialController>.instance.isTutorialCompleted(TutorialType.H_WELCOM))
            {
                UIPrepare.instance.enableTasksView(true);
            }
            else
            {
                UIPrepare.instance.enableTasksView(false);
            }

            UIPrepare.instance.refreshTasks(MonoInstance<H_TaskSystem>.instance.getCurrentTaskLongNames(), MonoInstance<H_TaskSystem>.instance.getCurrentTaskConditons());
        }
        else
        {
            UIPrepare.instance.enableTasksView(false);
        }

        // Ties UIGameComplete's animation callbacks to this controller, so the result screen can
        // block and unblock input.
        UIGameComplete.instance.onResultAnimStart = this.onResultAnimStart;
        UIGameComplete.instance.onResultAnimEnd = this.onResultAnimEnd;
        
        //play audio
        AudioController.instance.play(AudioType.HIGH_WAY);

        // Start runs once per object, so the fractions are scaled to pixels a single time.
        for (int i = 0; i < notDoubleTapRects.Length; ++i)
        {
        	notDoubleTapRects[i] = new Rect(
        		notDoubleTapRects[i].x * Screen.width,
        		notDoubleTapRects[i].y * Screen.height,
        		notDoubleTapRects[i].width * Screen.width,
        		notDoubleTapRects[i].height * Screen.height);
        }

        // Sets the starting light without a fade. Fog is on by day and off at night, the same rule
        // enableFog follows later.
        if (MonoInstance<NightMode>.instance != null)
        {
            if (isNightMode)
            {
                NightMode.instance.setNightState(NightMode.State.NIGHT);
                ojFog.guiTexture.enabled = false;
            }
            else
            {
                NightMode.instance.setNightState(NightMode.State.DAY);
                ojFog.guiTexture.enabled = true;
            }
        }
    }

    /// <summary>
    /// Starts the drive from the prepare screen: tasks begin timing, the state machine and UI
    /// switch to Playing, and the car starts.
    /// </summary>
    public void startGame()
    {
        MonoInstance<H_TaskSystem>.instance.onStartGame();
        stateMachine.changeState(H_GameStatePlaying.getInstance());
        MonoInstance<UISwitcher>.instance.changeUI(H_UIPlaying.instance);
        MonoInstance<TutorialController>.instance.onHighwayStart();
        //start drive
        MonoInstance<H_Car>.instance.startDrive();
        MonoInstance<H_CameraController>.instance.showFeature();


        AudioController.instance.play(AudioType.CAR_LAUNCH);
        hasOver = false;
    }


    void Update()
    {
        // If Escape closes a full-screen ad, the else branch is skipped, so no back press, state
        // update or bonus queue runs in that frame.
        if (Input.GetKeyDown(KeyCode.Escape) && Platform.isFullScreenSmallShowing())
        {
            Platform.hideFullScreenSmall();
        }
        else
        {
            if (!GameData.isPauseShow && !isLockBackButton && Input.GetKeyDown(KeyCode.Escape)
             && !MonoInstance<UISwitcher>.instance.isUIChanging)
            {
                // The state returns true when the back press should also pop the UI stack.
                if (stateMachine.handleBackPress())
                {
                    MonoInstance<UISwitcher>.instance.backToLastUI();
                }
            }


            stateMachine.update(Time.deltaTime);
            // Every queued timer counts down; in the next loop only expired entries at the head
            // are removed.
            for (int i = 0; i < remainTimeList.Count; i++)
            {
                remainTimeList[i] -= Time.deltaTime;       
            }

            for (int i = 0; i < remainTimeList.Count; i++)
            {
                if (remainTimeList[i] < 0)
                {
                    // Always reads index 0 and steps i back, so this works as a queue. It takes
                    // from the front while the head has expired and stops at the first head that
                    // has not. A later entry with a shorter time waits behind an earlier one.
                    onButtonGetSth(bonusTypeList[0], bonusAddCountList[0], btList[0]);
                    remainTimeList.RemoveAt(0);
                    btList.RemoveAt(0);
                    bonusTypeList.RemoveAt(0);
                    bonusAddCountList.RemoveAt(0);
                    i--;
                }
                else
                {
                    break;
                }
            }
        }
        if (GameData.BInterface && hasOver == false )
        {
            if (GameData.unlockedMission > 1)
            {
                UpdatePropBag();
            }
        }
    }
    /// <summary>
    /// After 60 seconds of unpaused play, it shows the gold gift bag and pauses the game. pauseGame
    /// sets timeScale to 0, which stops the count until resumeGame; the timer then starts again
    /// from zero.
    /// </summary>
    void UpdatePropBag()
    {
        H_gametime += Time.deltaTime;
        if (H_gametime > 60f)
        {
            GameData.isResume = true;
            H_UIPlaying.instance.uiGetter.goldbagOBJ.SetActive(true);
            GiftBagPage goldbagpage = H_UIPlaying.instance.uiGetter.goldbagOBJ.transform.GetComponent<GiftBagPage>();

            goldbagpage.UpdateState();
            MonoInstance<H_GameStateController>.instance.pauseGame();
            H_gametime = 0;
        }
    }
}
