/*
 * Active-play state. It reacts only to the back key and the in-game buttons and never touches
 * timeScale itself. Back either pops the item store overlay or switches to GameStatePause together
 * with the pause UI. Buttons switch or reload weapons, or spend a health bag. Button clicks do
 * nothing once owner.hasOver is set, and the back key does nothing then unless the item store is
 * shown.
 */
using UnityEngine;

public class GameStatePlaying : State<GameStateController>
{
    private static GameStatePlaying instance;

    private GameStatePlaying()
    {
    }

    public override void enter(GameStateController owner)
    {
    }

    public static GameStatePlaying getInstance()
    {
        if (instance == null)
        {
            instance = new GameStatePlaying();
        }
        return instance;
    }

    public override bool onBackPress(GameStateController owner)
    {
        // While the item store is shown, back pops one UI level. The flag is cleared and the game
        // resumed only when that pop lands on the playing UI, so nested dialogs need several
        // presses.
        if (owner.isShowItemStore)
        {
            MonoInstance<UISwitcher>.instance.backToLastUI();
            if (MonoInstance<UISwitcher>.instance.getCurrentUI(true) == UIPlaying.instance)
            {
                owner.isShowItemStore = false;
                owner.resumeGame();
            }
        }
        else
        {
            if (!owner.hasOver)
            {
                owner.stateMachine.changeState(GameStatePause.getInstance());
                MonoInstance<UISwitcher>.instance.changeUI(UIPause.instance);
            }
        }
        // Returns false in every case, whereas the pause and prepare states return true from their
        // back handlers.
        return false;
    }

    public override void onButtonClick(GameStateController owner, GameObject bt)
    {
        if (!owner.hasOver)
        {
            if (bt == UIPlaying.instance.uiGetter.btPause)
            {
                owner.stateMachine.changeState(GameStatePause.getInstance());
                MonoInstance<UISwitcher>.instance.changeUI(UIPause.instance);
				// The payment SDK is told about the pause only for the pause button; the back-key
				// route to pause does not make this call.
				CytarenSdk.Instance.PauseGame();
            }
            else if (bt == UIPlaying.instance.uiGetter.btGun)
            {
                MonoInstance<WeaponController>.instance.switchWeapon(true);
            }
            else if (bt == UIPlaying.instance.uiGetter.btRocket)
            {
                MonoInstance<WeaponController>.instance.switchWeapon(false);
            }
            else if (bt == UIPlaying.instance.uiGetter.btReload)
            {
                MonoInstance<WeaponController>.instance.reloadAmmo();
            }
            
            else if (bt == UIPlaying.instance.uiGetter.btHealthBag)
            {
                // Health bags come from two pools: the saved GameData.healthBags and
                // owner.healthBagsAdd gained during this run. Saved ones are spent first. For
                // example, with 0 saved and 2 from the run the total is 2, so the run pool drops
                // to 1.
                if (GameData.healthBags + owner.healthBagsAdd >= 1)
                {
                    // A bag is used only when the car is damaged; at full health the click does
                    // nothing and no bag is spent.
                    if (MonoInstance<Car>.instance.hasDamaged())
                    {
                        if (GameData.healthBags >= 1)
                        {
                            GameData.healthBags--;
                        }
                        else
                        {
                            owner.healthBagsAdd--;
                        }
                        Umeng.GA.Use(ItemType.HEALTH_BAG.ToString(), 1, GameController.propsingleprice[0]);
                        // The displayed count is the sum of both pools after the decrement.
                        UIPlaying.instance.refreshHealthBagNum(GameData.healthBags + owner.healthBagsAdd);
                        // Heals by the car's property_health value, passed to addHealth.
                        MonoInstance<Car>.instance.addHealth(MonoInstance<Car>.instance.property_health);
                        MonoInstance<TaskSystem>.instance.onUseItem(ItemType.HEALTH_BAG);
                        MonoInstance<AudioController>.instance.play(AudioType.HEALTH_BAG);
                    }
                }
                else
                {
                    // With no bag in either pool, the item store dialog for health bags is shown
                    // instead.
                    UIItemStoreDialog.instance.showItemDialog(ItemType.HEALTH_BAG);
                }
            }
        }
    }

    public override void onButtonDown(GameStateController owner, GameObject bt)
    {
    }

    public override void onButtonUp(GameStateController owner, GameObject bt)
    {
    }

    public override void onHomePress(GameStateController owner)
    {
    }

    public override void onMessage(GameStateController owner, Telegram telegram)
    {
    }

    public override void update(GameStateController owner, float deltaTime)
    {
    }
}
