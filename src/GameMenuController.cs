/*
 * Drives the main menu scene. Start initializes GameController, shows the first menu screens once
 * the platform launch wait is over, and registers onBuyMoney as GameController's purchase
 * callback. onBuyMoney adds coins, saves all data and refreshes both money displays. Update turns
 * the Escape key into closing the gift bag page, leaving from the main menu, or going back one
 * screen.
 */
using UnityEngine;

public class GameMenuController : MonoInstance<GameMenuController>
{
    public bool isLockBackButton;

    public GameObject uiGameExit;

    public GameObject ExitGift;

    private void Start()
    {
        GameController.init();
        if (Platform.hasWaitFakeLoadingOver)
        {
            this.startGame();
        }
        else
        {
            // If the launch wait has not finished, startGame runs after Platform.lanuchWaitTime
            // seconds. Invoke finds the method by its name string, so renaming startGame breaks
            // this call.
            base.Invoke("startGame", Platform.lanuchWaitTime);
        }
        GameController.onBuyMoney = new GameController.OnBuyMoney(this.onBuyMoney);
    }

    private void startGame()
    {
        // Only the first run clears the loading screens. The flag then makes later loads of this
        // scene call startGame immediately from Start.
        if (!Platform.hasWaitFakeLoadingOver)
        {
            Platform.disableFakeLoading();
            Platform.disableFeatureScreen();
            Platform.hasWaitFakeLoadingOver = true;
        }
        // MAIN_MENU shows the main menu alone with no animation. CHAPTER, and every other mode,
        // stacks the main menu beneath another screen, so going back returns to the main menu.
        if (GameController.mainMenuOutMode == MenuModel.MAIN_MENU)
        {
            MonoInstance<UISwitcher>.instance.initUI(UIMainMenu.instance, CommonUISwitchAnimType.NULL);
        }
        else if (GameController.mainMenuOutMode == MenuModel.CHAPTER)
        {
            UIBase[] chapterStack = new UIBase[2]
            {
                UIMainMenu.instance,
                UIChapter.instance
            };
            MonoInstance<UISwitcher>.instance.initUIWithStack(chapterStack, CommonUISwitchAnimType.UP_DOWN_DOOR);
        }
        else
        {
            UIBase[] gameModeStack = new UIBase[2]
            {
                UIMainMenu.instance,
                UIGameMode.instance
            };
            MonoInstance<UISwitcher>.instance.initUIWithStack(gameModeStack, CommonUISwitchAnimType.UP_DOWN_DOOR);
        }
        UIHead.instance.refreshMoney(GameData.money);
        MonoInstance<AudioController>.instance.play(AudioType.MENU);
    }

    public void onBuyMoney(int _money)
    {
        GameData.money += _money;
        // Saves at once, so the purchase is stored even if the game closes before another save.
        GameData.saveAllData();
        UIStore.instance.refreshMoney(GameData.money);
        UIHead.instance.refreshMoney(GameData.money);
        MonoInstance<AudioController>.instance.play(AudioType.GET_MONEY);
    }

    private void Update()
    {
        // The branch order sets Escape's priority: an open gift bag page is closed before the main
        // menu exit logic is reached.
        if (Input.GetKeyDown(KeyCode.Escape) && UIMainMenu.instance.giftbagpage.gameObject.activeSelf)
        {
            UIMainMenu.instance.giftbagpage.gameObject.SetActive(false);
        }
        else if (Input.GetKeyDown(KeyCode.Escape) && MonoInstance<UISwitcher>.GetInstance().getCurrentUI(true) == UIMainMenu.instance)
        {
            GameData.GiftExit = GameData.BInterface;
            if (GameData.GiftExit)
            {
                this.ExitGift.SetActive(true);
                GiftBagPage giftBagPage = this.ExitGift.transform.GetComponent<GiftBagPage>();
                giftBagPage.UpdateState();
            }
            else if (GameData.isHaveExit)
            {
                CytarenSdk.Instance.QuitGame();
            }
            else
            {
                this.uiGameExit.SetActiveRecursively(true);
            }
        }
        else if (MonoInstance<UISwitcher>.GetInstance().getCurrentUI(true) != UIDailyBonus.instance && Input.GetKeyDown(KeyCode.Escape))
        {
            MonoInstance<UISwitcher>.GetInstance().backToLastUI();
        }
    }

    public void ExitMenu(string result)
    {
        // The result argument is ignored, and every call quits.
        Application.Quit();
    }
}
