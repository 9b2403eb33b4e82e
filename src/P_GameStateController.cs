using UnityEngine;

/// <summary>
/// Garage scene controller. It opens the garage screen with the current car, gun and rocket,
/// keeps which category the upgrade screen browses (curerntSwitcher), drives the camera's feature
/// view, and routes the back key and the head bar's back button.
/// </summary>
public class P_GameStateController : MonoInstance<P_GameStateController>
{
	public const int SWITCH_TYPE_CAR = 0;
	public const int SWITCH_TYPE_GUN = 1;
	public const int SWITCH_TYPE_ROCKET = 2;

	public bool isLockBackButton;

	public P_Switcher curerntSwitcher;

	private void Start()
	{
		GameController.init();

		P_CarSwitcher.Instance.SwitchToSpecCar(GameController.carType);
		P_WeaponSwitcher.Instance.SwtichToSpeci(GameController.gunType);
		P_WeaponSwitcher.RocketInstance.SwtichToSpeci(GameController.rocketType);
		setSwitchType(SWITCH_TYPE_CAR);

		MonoInstance<UISwitcher>.instance.initUI(P_UICarport.instance, CommonUISwitchAnimType.NULL);
		UIHead.instance.showImp();
		UIHead.instance.refreshMoney(GameData.money);
		UIHead.instance.refreshgrenade(GameData.handGrenades);
		UIHead.instance.refreshlandmine(GameData.landmines);
		GameController.onBuyMoney = new GameController.OnBuyMoney(this.onBuyMoney);
		MonoInstance<AudioController>.instance.play(AudioType.MENU);
		MonoInstance<TutorialController>.instance.onCarportEnter();
	}

	/// <summary>
	/// 0 car, 1 machine gun, 2 rocket, as P_UIUpgrade.UIUpgradeType.
	/// </summary>
	public void setSwitchType(int type)
	{
		switch (type)
		{
		case SWITCH_TYPE_CAR:
			curerntSwitcher = P_CarSwitcher.Instance;
			break;
		case SWITCH_TYPE_GUN:
			curerntSwitcher = P_WeaponSwitcher.Instance;
			break;
		case SWITCH_TYPE_ROCKET:
			curerntSwitcher = P_WeaponSwitcher.RocketInstance;
			break;
		}
	}

	public void showCurrentFeature()
	{
		if (curerntSwitcher != null)
		{
			curerntSwitcher.showFeature();
		}
	}

	public void hideCurrentFeature()
	{
		MonoInstance<P_TransformCamera>.instance.backToNormal();
	}

	/// <summary>
	/// Called by the head bar before it handles the click itself (its back button goes back one
	/// screen). Leaving the upgrade screen applies or reverts the chosen item; back on the garage
	/// screen returns to the main menu.
	/// </summary>
	public void HeadbtClick(GameObject bt)
	{
		if (bt == UIHead.instance.uiGetter.btBack)
		{
			onBack();
		}
	}

	private void onBack()
	{
		UIBase currentUI = MonoInstance<UISwitcher>.instance.getCurrentUI(true);
		if (currentUI == P_UIUpgrade.instance)
		{
			P_UIUpgrade.instance.checkSelectResult();
		}
		else if (currentUI == P_UICarport.instance)
		{
			GameData.saveAllData();
			GameController.loadMenuScene();
		}
	}

	public void onBuyMoney(int _money)
	{
		GameData.money += _money;
		GameData.saveAllData();
		UIStore.instance.refreshMoney(GameData.money);
		UIHead.instance.refreshMoney(GameData.money);
		MonoInstance<AudioController>.instance.play(AudioType.GET_MONEY);
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && !isLockBackButton && !MonoInstance<UISwitcher>.instance.isUIChanging)
		{
			onBack();
			MonoInstance<UISwitcher>.instance.backToLastUI();
		}
	}
}
