/*
 * Runs the revive offer after a crash, with time frozen while it is shown. OK starts a payment and
 * stays in this state. Cancel, or Back when the store is not on top, ends the run through toOver.
 * toOver fills in the failure screen, keeps the endless best distance and switches to the over
 * state.
 */
using UnityEngine;

public class H_GameStateSaveMe : State<H_GameStateController>
{
	private static H_GameStateSaveMe instance;

	private H_GameStateSaveMe()
	{
	}

	public override void enter(H_GameStateController owner)
	{
		// timeScale 0 halts scaled-time movement while the offer waits; exit sets it back to 1.
		Time.timeScale = 0;
	}

	public override void exit(H_GameStateController owner)
	{
		Time.timeScale = 1;
	}

	public static H_GameStateSaveMe getInstance()
	{
		if (instance == null)
		{
			instance = new H_GameStateSaveMe();
		}
		return instance;
	}

	public override bool onBackPress(H_GameStateController owner)
	{
		if (MonoInstance<UISwitcher>.instance.getCurrentUI(true) == UIStore.instance)
		{
			// With the store open on top, Back only closes the store and leaves the offer
			// standing.
			MonoInstance<UISwitcher>.instance.backToLastUI();
		}
		else
		{
			toOver(owner);
		}
		return false;
	}

	public override void onButtonClick(H_GameStateController owner, GameObject bt)
	{
		if (bt == UISureDialog.instance.uiGetter.btCancel || bt == UISureDialog.instance.uiGetter.btCancel2)
		{
			toOver(owner);
		}
		else if (bt == UISureDialog.instance.uiGetter.btOk)
		{
			CytarenSdk.Instance.Pay(GameController.payhaoxin[11, 0], GameController.payhaoxin[11, 1], GameController.payhaoxin[11, 2], GameController.payhaoxin[11, 3]);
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

	private void toOver(H_GameStateController owner)
	{
		// The distance is truncated to a whole number before being shown and compared; for
		// example, 1234.9 becomes 1234.
		int distance = (int)MonoInstance<H_Taximeter>.instance.distance;

		UIGameFailed.instance.isShowDistance = true;
		UIGameFailed.instance.refreshResultStat(distance, MonoInstance<H_Collector>.instance.totalKilledZombieCount,
			owner.moneyAdd, owner.healthBagsAdd, owner.handGrenadeAdd, owner.landmineAdd);

		if (owner.isEndless)// 无尽模式
		{
			UIGameFailed.instance.isShowRecord = true;
			// Only a strictly greater distance counts as a new record, so equalling the best shows
			// no new record.
			if (distance > GameData.endless_H_max_distance)
			{
				GameData.endless_H_max_distance = distance;
				UIGameFailed.instance.isNewRecord = true;
			}
			else
			{
				UIGameFailed.instance.isNewRecord = false;
			}
			UIGameFailed.instance.refreshRocordDistance(distance, GameData.endless_H_max_distance);
		}
		else//闯关模式
		{
			UIGameFailed.instance.isShowRecord = false;
			Platform.flurryEvent_onExitHighway(GameController.getCareerLevel(), false);
		}

		// Changing state runs exit, which restores timeScale to 1 before the failure UI is
		// switched in.
		owner.stateMachine.changeState(H_GameStateOver.getInstance());
		MonoInstance<UISwitcher>.instance.changeUI(UIGameFailed.instance);
		MonoInstance<AudioController>.instance.play(AudioType.MISSION_FAIL);
	}

	public override void update(H_GameStateController owner, float deltaTime)
	{
	}
}
