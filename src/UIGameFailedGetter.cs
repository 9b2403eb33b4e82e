/*
 * Holds the inspector references for the failed-game result screen and connects its exit, restart,
 * continue and lottery buttons to a game state controller. Awake and OnDestroy pick the controller
 * by the same rule: ENDLESS_G uses GameStateController, ENDLESS_H uses H_GameStateController, and
 * otherwise GameController.isMissionGunner on the current mission decides between them. The four
 * buttons all go to the chosen controller's UIbuttonClick, which tells them apart by the button
 * passed in. This class does not itself write to the result labels, sprites or animations.
 */
using UnityEngine;

public class UIGameFailedGetter : MonoBehaviour
{
    public GameObject btRestart;

    public GameObject btExit;

    public GameObject btContinue;

    public GameObject RankingUp;

    public UILabel rankingtext;

    /// <summary>
    /// The three result arrays are index-parallel only if they are set up that way in the
    /// inspector; nothing here checks their lengths.
    /// </summary>
    public Animation[] resultAnims;

    public UISprite[] imgResultIcons;

    public UILabel[] txtResultNums;

    public UILabel txtDistance;

    public UILabel txtKilled;

    public UILabel txtMoney;

    public UILabel txtHealthBag;

    public UILabel txtHandGrenade;

    public UILabel txtLandmine;

    public Transform resultsTrans;

    public GameObject ojRecord;

    public Animation animRecordCurrent;

    public UILabel txtRecordBest;

    public UILabel txtRecordCurrent;

    public GameObject imgRecordCurrentBack;

    public GameObject imgNewRecord;

    public GameObject ojNoUse;

    public GameObject Lottery;

    public UILabel txtLotteryCount;

    /// <summary>
    /// Reads the static game mode once at wake-up, so the mode must already be set before this
    /// screen is instantiated.
    /// </summary>
    private void Awake()
    {
        // The endless check comes first, so an endless mode never reaches the mission-gunner test
        // even if currentMission would match.
        if (GameController.gameMode == GameMode.ENDLESS_G || GameController.gameMode == GameMode.ENDLESS_H)
        {
            if (GameController.gameMode == GameMode.ENDLESS_G)
            {
                UIBase.AddBtnDelegateEvent(btExit, MonoInstance<GameStateController>.instance.UIbuttonClick);
                UIBase.AddBtnDelegateEvent(btRestart, MonoInstance<GameStateController>.instance.UIbuttonClick);
                UIBase.AddBtnDelegateEvent(btContinue, MonoInstance<GameStateController>.instance.UIbuttonClick);
                UIBase.AddBtnDelegateEvent(Lottery, MonoInstance<GameStateController>.instance.UIbuttonClick);
            }
            else
            {
                UIBase.AddBtnDelegateEvent(btExit, MonoInstance<H_GameStateController>.instance.UIbuttonClick);
                UIBase.AddBtnDelegateEvent(btRestart, MonoInstance<H_GameStateController>.instance.UIbuttonClick);
                UIBase.AddBtnDelegateEvent(btContinue, MonoInstance<H_GameStateController>.instance.UIbuttonClick);
                UIBase.AddBtnDelegateEvent(Lottery, MonoInstance<H_GameStateController>.instance.UIbuttonClick);
            }
        }
        else if (GameController.isMissionGunner(GameData.currentMission))
        {
            UIBase.AddBtnDelegateEvent(btExit, MonoInstance<GameStateController>.instance.UIbuttonClick);
            UIBase.AddBtnDelegateEvent(btRestart, MonoInstance<GameStateController>.instance.UIbuttonClick);
            UIBase.AddBtnDelegateEvent(Lottery, MonoInstance<GameStateController>.instance.UIbuttonClick);
            UIBase.AddBtnDelegateEvent(btContinue, MonoInstance<GameStateController>.instance.UIbuttonClick);
        }
        else
        {
            UIBase.AddBtnDelegateEvent(btExit, MonoInstance<H_GameStateController>.instance.UIbuttonClick);
            UIBase.AddBtnDelegateEvent(btRestart, MonoInstance<H_GameStateController>.instance.UIbuttonClick);
            UIBase.AddBtnDelegateEvent(Lottery, MonoInstance<H_GameStateController>.instance.UIbuttonClick);
            UIBase.AddBtnDelegateEvent(btContinue, MonoInstance<H_GameStateController>.instance.UIbuttonClick);
        }
    }

    /// <summary>
    /// Removal must pass the same controller's handler that Awake added; that only matches if
    /// gameMode and currentMission have not changed between the two calls.
    /// </summary>
    private void OnDestroy()
    {
        // The handlers are read from the singleton instances, so removal is skipped when either
        // controller instance is null, for example when it was destroyed first during scene
        // teardown.
        if (MonoInstance<GameStateController>.instance == null)
        {
            return;
        }

        if (MonoInstance<H_GameStateController>.instance == null)
        {
            return;
        }

        if (GameController.gameMode == GameMode.ENDLESS_G || GameController.gameMode == GameMode.ENDLESS_H)
        {
            if (GameController.gameMode == GameMode.ENDLESS_G)
            {
                UIBase.RemoveBtnDelegateEvent(btExit, MonoInstance<GameStateController>.instance.UIbuttonClick);
                UIBase.RemoveBtnDelegateEvent(btRestart, MonoInstance<GameStateController>.instance.UIbuttonClick);
                UIBase.RemoveBtnDelegateEvent(btContinue, MonoInstance<GameStateController>.instance.UIbuttonClick);
                UIBase.RemoveBtnDelegateEvent(Lottery, MonoInstance<GameStateController>.instance.UIbuttonClick);
            }
            else
            {
                UIBase.RemoveBtnDelegateEvent(btExit, MonoInstance<H_GameStateController>.instance.UIbuttonClick);
                UIBase.RemoveBtnDelegateEvent(btRestart, MonoInstance<H_GameStateController>.instance.UIbuttonClick);
                UIBase.RemoveBtnDelegateEvent(btContinue, MonoInstance<H_GameStateController>.instance.UIbuttonClick);
                UIBase.RemoveBtnDelegateEvent(Lottery, MonoInstance<H_GameStateController>.instance.UIbuttonClick);
            }
        }
        else if (GameController.isMissionGunner(GameData.currentMission))
        {
            UIBase.RemoveBtnDelegateEvent(btExit, MonoInstance<GameStateController>.instance.UIbuttonClick);
            UIBase.RemoveBtnDelegateEvent(btRestart, MonoInstance<GameStateController>.instance.UIbuttonClick);
            UIBase.RemoveBtnDelegateEvent(Lottery, MonoInstance<GameStateController>.instance.UIbuttonClick);
            UIBase.RemoveBtnDelegateEvent(btContinue, MonoInstance<GameStateController>.instance.UIbuttonClick);
        }
        else
        {
            UIBase.RemoveBtnDelegateEvent(btExit, MonoInstance<H_GameStateController>.instance.UIbuttonClick);
            UIBase.RemoveBtnDelegateEvent(btRestart, MonoInstance<H_GameStateController>.instance.UIbuttonClick);
            UIBase.RemoveBtnDelegateEvent(Lottery, MonoInstance<H_GameStateController>.instance.UIbuttonClick);
            UIBase.RemoveBtnDelegateEvent(btContinue, MonoInstance<H_GameStateController>.instance.UIbuttonClick);
        }
    }
}
