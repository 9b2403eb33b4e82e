/*
 * Ends a passed level. On entry it adds the run's money and items to GameData and saves, and every
 * third entry overall shows a full-screen ad. Button clicks are checked against both the complete
 * and the failed screens and lead to retry, menu, lottery or continue. On each frame, while the
 * result animation runs, a completed tap or click skips it to the final result.
 */
using UnityEngine;

public class H_GameStateOver : State<H_GameStateController>
{
    static H_GameStateOver instance;

    //双击，用于监听用户第一下点击
    private bool hasTouchEnter;


    private H_GameStateOver()
    {

    }

    /// <summary>
    /// The run totals reach saved data only here. A run that fails and never reaches this state
    /// does not keep its money or items.
    /// </summary>
    public override void enter(H_GameStateController owner)
    {
        GameData.money += owner.moneyAdd;
        GameData.healthBags += owner.healthBagsAdd;
        GameData.handGrenades += owner.handGrenadeAdd;
        GameData.landmines += owner.landmineAdd;

        // Set to true here; update's skip code runs only after onResultAnimStart sets it back to
        // false.
        owner.hasResultAnimOver = true;
        GameData.hasPassHighwayTutorial = true;
        GameData.saveAllData();

        hasTouchEnter = false;


        MonoInstance<H_ZombieCreator>.instance.destroyAll();

        // Counts across all games. For example, on the third entry it goes back to 0 and the ad
        // shows, so one ad shows in three game-overs.
        GameController.gameOverCount++;

        if (GameController.gameOverCount >= 3)
        {
            GameController.gameOverCount = 0;
            Platform.showFullScreenSmall();
        }
    }

    public static H_GameStateOver getInstance()
    {
        if (instance == null)
        {
            instance = new H_GameStateOver();
        }
        return instance;
    }

    public override bool onBackPress(H_GameStateController owner)
    {
        return true;
    }

    /// <summary>
    /// Each screen's buttons are matched only when that screen's uiGetter exists.
    /// </summary>
    public override void onButtonClick(H_GameStateController owner, GameObject bt)
    {
        if (UIGameComplete.instance.uiGetter != null)
        {
            if (bt == UIGameComplete.instance.uiGetter.btRetry)
            {
                // Unless this is the final mission, the career level steps back by one before the
                // reload.
                if (!GameController.isFinnalMission())
                {
                    GameController.setCareerLevel(GameController.getCareerLevel() - 1);
                }
                // Levels below 2 reload the current scene directly; higher levels go through the
                // carport scene.
                if (GameController.getCareerLevel() <2)
                {
                    MonoInstance<UISwitcher>.instance.loadScene(Application.loadedLevel);
                }
                else
                {
                    GameController.loadCarportScene();
                }
            }
            else
            {
                if (bt == UIGameComplete.instance.uiGetter.btNext)
                {
                    GameController.loadMenuScene();
                
                }
                else
                {
                    if (bt == UIGameComplete.instance.uiGetter.btLottery)
                    {
                        owner.enableFog(false);
                        // The free spin is used only while the mission's free lottery is still
                        // unused.
                        if (!GameController.hasCurrentMissionFreeLottery())
                            UILottery.instance.freeRotate();
                        MonoInstance<UISwitcher>.instance.changeUI(UILottery.instance);
                    }
                }
            }
        }

        if (UIGameFailed.instance.uiGetter != null)
        {
            if (bt == UIGameFailed.instance.uiGetter.btExit)
            {
                GameController.loadMenuScene();
            }
            else
            {
                if (bt == UIGameFailed.instance.uiGetter.btContinue)
                {
                    owner.continueGame();
                }
                else
                {
                    if (bt == UIGameFailed.instance.uiGetter.btRestart)
                    {
                        GameController.loadCarportScene();
                    }
                    else
                    {
                        if (bt == UIGameFailed.instance.uiGetter.Lottery)
                        {
                            owner.enableFog(false);
                            if (!GameController.hasCurrentMissionFreeLottery())
                                UILottery.instance.freeRotate();
                            MonoInstance<UISwitcher>.instance.changeUI(UILottery.instance);
                        }
                    }

                }

            }
        }
    }

    public override void onButtonDown(H_GameStateController owner, GameObject bt)
    {
    }

    public override void onButtonUp(H_GameStateController owner, GameObject bt)
    {
    }

    public override void onMessage(H_GameStateController owner, Telegram telegram)
    {
    }

    public override void update(H_GameStateController owner, float deltaTime)
    {
        // ios 开始检测跳出动画循环的机制
        // 两个条件1.触摸开始阶段标志设为有效 2. 判断触摸结束
        if (owner.hasPassedThisLevel && !owner.hasResultAnimOver
            && !MonoInstance<UISwitcher>.instance.isUIChanging)
        {
            // A skip needs a press that begins in this state and then ends: touch Ended or
            // Canceled on iOS, the left mouse button going up elsewhere.
            bool _bTouchEnd = false;
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                if (Input.touchCount > 0)
                {
                    // 触摸标识有效
                    if (Input.GetTouch(0).phase == TouchPhase.Began)
                    {
                        hasTouchEnter = true;
                    }
                    // 判断条件2
                    else if (hasTouchEnter == true)
                    {
                        if (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled)
                        {
                            _bTouchEnd = true;
                        }
                    }
                }
            }
            else
            {
                if (Input.GetMouseButtonDown(0))
            {
                hasTouchEnter = true;
            }
            if (Input.GetMouseButtonUp(0))
            {
                if (hasTouchEnter)
                {
                    _bTouchEnd = true;
                }
            }
            }
            // 检测跳出动画循环
            if (_bTouchEnd == true)
            {
                    // Does the same tutorial and unlock-hint steps as onResultAnimEnd, so skipping
                    // the animation leaves the same end state.
                    UIGameComplete.instance.forceShowResult();
                    owner.hasResultAnimOver = true;
                    UIGameComplete.instance.acceptInput();

                    // 教程动画
                    MonoInstance<TutorialController>.instance.onGameComplete();

                    // 显示可解锁项
                    UIGameComplete.instance.showUnlockHint(GameController.endGameUnlockHint);
            }
        }
    }
}
