/*
 * Holds the complete panel's widget references for UIGameComplete and wires its three buttons to a
 * state controller's UIbuttonClick. Awake chooses GameStateController or H_GameStateController
 * from GameController.isMissionGunner for the mission before GameData.currentMission, and it
 * records that choice in gunmission. OnDestroy uses the flag to remove the handlers from the same
 * controller.
 */
using UnityEngine;

public class UIGameCompleteGetter : MonoBehaviour {

    public GameObject btRetry;
    public GameObject btNext;
    public GameObject btLottery;

    /// <summary>
    /// UIGameComplete indexes these arrays up to three elements.
    /// </summary>
    public UISprite[] imgStars;
    public UISprite[] imgStarWaves;
    public GameObject[] ojStarContainers;

    public Animation[] taskAnims;

    /// <summary>
    /// Task rows are filled from index 1.
    /// </summary>
    public UILabel[] txtTaskNames;
    public UISprite[] imgTaskStars;
    /// <summary>
    /// Only the textures' names are used, as sprite names.
    /// </summary>
    public Texture texStarEnable;
    public Texture texStarDisable;


    /// <summary>
    /// Slot 2 is the distance row, which UIGameComplete can hide.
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

    public UISprite imgFreeLottery;

    public GameObject ojNoUse;
    public UILabel txtTitle;
    public GameObject ojUnlockHint;
    public UILabel txtUnlockHint;
    public UILabel txtLotteryCount;

    public bool gunmission;

    public AudioSource start_in;

    void Awake() {

        // Decided once here; OnDestroy must see the same value so that it removes the handlers it
        // added.
        this.gunmission = GameController.isMissionGunner(GameData.currentMission-1);
        Debug.Log (GameController.isMissionGunner (GameData.currentMission));
        if (gunmission) {
          
            UIBase.AddBtnDelegateEvent (this.btLottery, new UIEventListener.VoidDelegate (MonoInstance<GameStateController>.instance.UIbuttonClick));
            UIBase.AddBtnDelegateEvent (this.btNext, new UIEventListener.VoidDelegate (MonoInstance<GameStateController>.instance.UIbuttonClick));
            UIBase.AddBtnDelegateEvent (this.btRetry, new UIEventListener.VoidDelegate (MonoInstance<GameStateController>.instance.UIbuttonClick));
        } else {
          
            UIBase.AddBtnDelegateEvent (this.btLottery, new UIEventListener.VoidDelegate (MonoInstance<H_GameStateController>.instance.UIbuttonClick));
            UIBase.AddBtnDelegateEvent (this.btNext, new UIEventListener.VoidDelegate (MonoInstance<H_GameStateController>.instance.UIbuttonClick));
            UIBase.AddBtnDelegateEvent (this.btRetry, new UIEventListener.VoidDelegate (MonoInstance<H_GameStateController>.instance.UIbuttonClick));

        }

    }

    void OnDestroy() {
        // Nothing is removed when either controller instance is already gone, even the one that
        // was not used.
        if (	MonoInstance<GameStateController>.instance==null) {
            return;
        }
        if (MonoInstance<H_GameStateController>.instance==null) {
            return;
        }

        if (gunmission) {
            // Each removal builds a new delegate for the same instance method, which is equal
            // under C# delegate equality to the one that was added.
            UIBase.RemoveBtnDelegateEvent(this.btLottery, new UIEventListener.VoidDelegate(MonoInstance<GameStateController>.instance.UIbuttonClick));
        UIBase.RemoveBtnDelegateEvent(this.btNext, new UIEventListener.VoidDelegate(MonoInstance<GameStateController>.instance.UIbuttonClick));
        UIBase.RemoveBtnDelegateEvent(this.btRetry, new UIEventListener.VoidDelegate(MonoInstance<GameStateController>.instance.UIbuttonClick));
        } else {

            UIBase.RemoveBtnDelegateEvent(this.btLottery, new UIEventListener.VoidDelegate(MonoInstance<H_GameStateController>.instance.UIbuttonClick));
            UIBase.RemoveBtnDelegateEvent(this.btNext, new UIEventListener.VoidDelegate(MonoInstance<H_GameStateController>.instance.UIbuttonClick));
            UIBase.RemoveBtnDelegateEvent(this.btRetry, new UIEventListener.VoidDelegate(MonoInstance<H_GameStateController>.instance.UIbuttonClick));
        }
    }

}
