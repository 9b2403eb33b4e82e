/*
 * Revive prompt state: entering freezes time and exiting sets timeScale back to 1. Cancel, or back
 * while the store is not on top, goes through toOver, which fills the failure screen, switches to
 * GameStateOver and shows UIGameFailed. OK starts a payment with row 11 of
 * GameController.payhaoxin and stays in this state.
 */
using UnityEngine;

public class GameStateSaveMe : State<GameStateController>
{
    private static GameStateSaveMe instance;

    private GameStateSaveMe()
    {
    }

    public override void enter(GameStateController owner)
    {
        Time.timeScale = 0;
    }

    public override void exit(GameStateController owner)
    {
        Time.timeScale = 1;
    }

    public static GameStateSaveMe getInstance()
    {
        if (instance == null)
        {
            instance = new GameStateSaveMe();
        }
        return instance;
    }

    public override bool onBackPress(GameStateController owner)
    {
        // With the store UI on top, back only closes the store and the prompt stays open.
        if (MonoInstance<UISwitcher>.instance.getCurrentUI(true) == UIStore.instance)
        {
            MonoInstance<UISwitcher>.instance.backToLastUI();
        }
        else
        {
            toOver(owner);
        }
        return false;
    }

    public override void onButtonClick(GameStateController owner, GameObject bt)
    {
        if (bt == UISureDialog.instance.uiGetter.btCancel)
        {
            toOver(owner);
        }
        else if (bt == UISureDialog.instance.uiGetter.btOk)
        {
			// The four columns of payhaoxin row 11 are passed in order as Pay's four arguments.
			CytarenSdk.Instance.Pay(GameController.payhaoxin[11,0],GameController.payhaoxin[11,1],GameController.payhaoxin[11,2],GameController.payhaoxin[11,3]);
        }
    }

    public override void onButtonDown(GameStateController owner, GameObject bt)
    {
    }

    public override void onButtonUp(GameStateController owner, GameObject bt)
    {
    }

    public override void onMessage(GameStateController owner, Telegram telegram)
    {
    }

    private void toOver(GameStateController owner)
    {
        if (owner.isEndless)// 无尽模式
        {
            UIGameFailed.instance.isShowRecord = true;
            // waveIndex is zero-based, so 1 is added to get the wave number shown. For example,
            // waveIndex 4 gives wave 5; against a stored best of 3 that becomes the new best and
            // sets isNewRecord.
            int curWave = MonoInstance<ZombieLevel>.instance.waveIndex + 1;
            // A wave equal to the stored best is not a new record, because the comparison is
            // strict.
            if (curWave > GameData.endless_G_max_waves)
            {
                GameData.endless_G_max_waves = curWave;
                UIGameFailed.instance.isNewRecord = true;
            }
            else
            {
                UIGameFailed.instance.isNewRecord = false;
            }
            UIGameFailed.instance.refreshRocordWaves(curWave, GameData.endless_G_max_waves);
        }
        else//闯关模式
        {
            UIGameFailed.instance.isShowRecord = false;
			Platform.flurryEvent_onExitGunner(GameController.getCareerLevel(),false);
        }
        // Distance is hidden, and the first stat is passed as 0. The remaining stats are the run
        // totals kept on owner.
        UIGameFailed.instance.isShowDistance = false;
        UIGameFailed.instance.refreshResultStat(0, owner.killed, owner.moneyAdd, owner.healthBagsAdd, owner.handGrenadesAdd, owner.landminesAdd);
        owner.stateMachine.changeState(GameStateOver.getInstance());
        MonoInstance<UISwitcher>.instance.changeUI(UIGameFailed.instance);

		// Failure is reported with the mission title text joined to the one-based career level, so
		// level index 2 reports the title followed by 3.
		Umeng.GA.FailLevel(GameTextDes.Instance.text_tile_mission+(GameController.getCareerLevel()+1));
    }

    public override void update(GameStateController owner, float deltaTime)
    {
    }
}
