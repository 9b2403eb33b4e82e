/*
 * Pre-game state that waits for the play button. The button either starts the game or, when
 * GameController.isDirectToOver is set, skips straight to the game-over result. Back presses are
 * swallowed by returning true, and the night vision button starts the lerp from night-dark to
 * night lighting.
 */
using UnityEngine;

public class GameStatePrepare : State<GameStateController>
{
    private static GameStatePrepare instance;

    private GameStatePrepare()
    {
    }

    public override void enter(GameStateController owner)
    {
    }

    public static GameStatePrepare getInstance()
    {
        if (instance == null)
        {
            instance = new GameStatePrepare();
        }
        return instance;
    }

    public override bool onBackPress(GameStateController owner)
    {
        return true;
    }

    public override void onButtonClick(GameStateController owner, GameObject bt)
    {
        if (bt == UIPrepare.instance.uiGetter.btPlay)
        {
            if (!GameController.isDirectToOver)
            {
                owner.startGame();
            }
            else
            {
                // Endless mode always ends as a loss on this path; career mode takes its result
                // from the preset isDirectToOver_Win flag.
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
            // The night vision control is disabled after one use.
            UIPrepare.instance.enableNightVision(false);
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

    public override void update(GameStateController owner, float deltaTime)
    {
    }
}
