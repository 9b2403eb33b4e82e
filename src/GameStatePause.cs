/*
 * Pause state for GameStateController's state machine. Entering freezes game time with a timeScale
 * of 0, plays the pause/resume sound, saves all game data and calls the controller's pauseGame.
 * Exiting restores timeScale to 1, reapplies the gunner camera sensitivity from saved data, plays
 * the same sound and resumes. Clicks on the pause panel either return to the previous state,
 * reload a scene, hand off to the gift bag popup, or open the settings screen.
 */
using UnityEngine;

public class GameStatePause : State<GameStateController>
{
    /// <summary>
    /// Single shared instance, created lazily by getInstance; the private constructor keeps every
    /// caller on the same object.
    /// </summary>
    private static GameStatePause instance;

    private GameStatePause()
    {
    }

    public override void enter(GameStateController owner)
    {
        Time.timeScale = 0;
        MonoInstance<AudioController>.instance.play(AudioType.GAME_PAUSE_RESUME);
        GameData.saveAllData();
        MonoInstance<GameStateController>.instance.pauseGame();
    }

    public override void exit(GameStateController owner)
    {
        Time.timeScale = 1;
        MonoInstance<CameraController>.instance.setSensitivity(GameData.getNormalizeGunnerSensitivity());
        MonoInstance<AudioController>.instance.play(AudioType.GAME_PAUSE_RESUME);
        MonoInstance<GameStateController>.instance.resumeGame();
    }

    public static GameStatePause getInstance()
    {
        if (instance == null)
        {
            instance = new GameStatePause();
        }
        return instance;
    }

    public override bool onBackPress(GameStateController owner)
    {
        // Back only returns to the previous state while the pause panel itself is the current UI.
        // If a screen opened from here, such as settings, is on top, nothing happens, and true is
        // returned either way.
        if (MonoInstance<UISwitcher>.instance.getCurrentUI(true) == UIPause.instance)
        {
            owner.stateMachine.backToPreState();
        }
        return true;
    }

    public override void onButtonClick(GameStateController owner, GameObject bt)
    {
        if (bt == UIPause.instance.uiGetter.btResume || bt == UIPause.instance.uiGetter.btCancel)
        {
            owner.stateMachine.backToPreState();
            MonoInstance<UISwitcher>.instance.backToLastUI();
        }
        else if (bt == UIPause.instance.uiGetter.btRestart)
        {
            // The scene load happens without leaving this state, so timeScale is reset by hand
            // here; otherwise the new scene would start at the frozen scale of 0.
            Time.timeScale = 1;
            GameController.loadCarportScene();
        }
        else if (bt == UIPause.instance.uiGetter.btQuit)
        {
            // When BInterface is set, quitting shows the gift bag panel instead and raises
            // isPauseExit. GiftBagPage.PauseExit reads that flag when the panel is closed and then
            // loads the menu scene.
            if (!GameData.BInterface)
            {
                Time.timeScale = 1;
                GameController.loadMenuScene();
            }
            else
            {
                UIPause.instance.uiGetter.GoldBag.SetActive(true);
                GameData.isPauseExit = true;
            }


        } 
        else if (bt == UIPause.instance.uiGetter.btOption)
        {
            UISetting.instance.showState = UISetting.ShowState.GUNNER_SETTING;
            MonoInstance<UISwitcher>.instance.changeUI(UISetting.instance);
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
