/*
 * Runs the screen before a highway run. Play starts the game, or, when
 * GameController.isDirectToOver is set, goes straight to game over: a loss in endless mode,
 * otherwise the result from isDirectToOver_Win. The night vision button starts the night lerp and
 * then disables itself. Back returns true here, unlike the playing and save-me states.
 */
using UnityEngine;

public class H_GameStatePrepare : State<H_GameStateController>
{
	private static H_GameStatePrepare instance;

	private H_GameStatePrepare()
	{
	}

	public override void enter(H_GameStateController owner)
	{
	}

	public static H_GameStatePrepare getInstance()
	{
		if (instance == null)
		{
			instance = new H_GameStatePrepare();
		}
		return instance;
	}

	public override bool onBackPress(H_GameStateController owner)
	{
		return true;
	}

	public override void onButtonClick(H_GameStateController owner, GameObject bt)
	{
		if (bt == UIPrepare.instance.uiGetter.btPlay)
		{
			if (!GameController.isDirectToOver)
			{
				owner.startGame();
			}
			else
			{
				if (owner.isEndless)
				{
					owner.onGameOver(false);
				}
				else
				{
					owner.onGameOver(GameController.isDirectToOver_Win);
				}
			}
		}
		else if (bt == UIPrepare.instance.uiGetter.btNightVision)
		{
			MonoInstance<NightMode>.instance.startLerpNightDark2Night();
			UIPrepare.instance.enableNightVision(false);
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
	}
}
