/*
 * Runs the carport screen: its four buttons all route to CarportClick, where play loads the next
 * scene and each upgrade button sets the upgrade category, selects the matching switch type, shows
 * that feature and switches to the upgrade screen. Each time the screen is shown it tells the
 * tutorial and refreshes three badges counting unbought items whose mission lock is reached. The
 * first instance is kept in instance until destroyed.
 */
using UnityEngine;

public class P_UICarport : UIBase
{
	public P_UICarportGetter uiGetter;

	public static P_UICarport instance;

	protected void Awake()
	{
		// A duplicate only logs; it still registers its buttons below.
		if (P_UICarport.instance != null && P_UICarport.instance != this)
			Debug.LogWarning(instance.name + " instance should be singleton!");
		else
			P_UICarport.instance = this;

		// uiGetter must already be set here, since its buttons are read to attach the handler.
		UIBase.AddBtnDelegateEvent(uiGetter.btPlay, CarportClick);
		UIBase.AddBtnDelegateEvent(uiGetter.btUpgradeCar, CarportClick);
		UIBase.AddBtnDelegateEvent(uiGetter.btUpgradeGun, CarportClick);
		UIBase.AddBtnDelegateEvent(uiGetter.btUpgradeRocket, CarportClick);
	}

	/// <summary>
	/// Counts items not bought whose lock value L satisfies L + 1 &lt;= currentUnlockMission: lock
	/// 2 counts once mission 3 is unlocked, not at 2. An empty list gives 0; missionLockList must
	/// be at least as long as boughtList.
	/// </summary>
	static int getCanBuyNum(bool[] boughtList, int[] missionLockList, int currentUnlockMission)
	{
		int canBuyNum = 0;
		for (int i = 0; i < boughtList.Length; i++)
		{
			if (!boughtList[i] && missionLockList[i] + 1 <= currentUnlockMission)
			{
				canBuyNum++;
			}
		}
		return canBuyNum;
	}

	protected override void internalCreateUI()
	{
		// A null window leaves uiGetter as it was.
		GameObject window = creator.createUI(transform, prefabName);
		if (window != null)
			uiGetter = window.GetComponent<P_UICarportGetter>();
	}

	protected override MonoBehaviour internalGetUIGetter()
	{
		return uiGetter;
	}

	protected override void internalSetUIGetterNull()
	{
		uiGetter = null;
	}

	/// <summary>
	/// Buttons are matched by reference; an unknown one does nothing.
	/// </summary>
	public void CarportClick(GameObject bt)
	{
		if (bt == uiGetter.btPlay)
		{//开始游戏
			GameController.loadNextScene();
		}
		else if (bt == uiGetter.btUpgradeCar)
		{
			// Category first, then switch type 0, 1 or 2 for car, gun or rocket, then the feature,
			// then the screen change.
			P_UIUpgrade.instance.setUpgradeType(P_UIUpgrade.UIUpgradeType.CAR);
			MonoInstance<P_GameStateController>.instance.setSwitchType(0);
			MonoInstance<P_GameStateController>.instance.showCurrentFeature();
			MonoInstance<UISwitcher>.instance.changeUI(P_UIUpgrade.instance);
		}

		else if (bt == uiGetter.btUpgradeGun)
		{
			P_UIUpgrade.instance.setUpgradeType(P_UIUpgrade.UIUpgradeType.GUN);
			MonoInstance<P_GameStateController>.instance.setSwitchType(1);
			MonoInstance<P_GameStateController>.instance.showCurrentFeature();
			MonoInstance<UISwitcher>.instance.changeUI(P_UIUpgrade.instance);
		}
		else if (bt == uiGetter.btUpgradeRocket)
		{
			P_UIUpgrade.instance.setUpgradeType(P_UIUpgrade.UIUpgradeType.ROCKET);
			MonoInstance<P_GameStateController>.instance.setSwitchType(2);
			MonoInstance<P_GameStateController>.instance.showCurrentFeature();
			MonoInstance<UISwitcher>.instance.changeUI(P_UIUpgrade.instance);
		}
	}

	protected void OnDestroy()
	{
		// Removes the same handlers added in Awake; uiGetter must still be set.
		UIBase.RemoveBtnDelegateEvent(uiGetter.btPlay, CarportClick);
		UIBase.RemoveBtnDelegateEvent(uiGetter.btUpgradeCar, CarportClick);
		UIBase.RemoveBtnDelegateEvent(uiGetter.btUpgradeGun, CarportClick);
		UIBase.RemoveBtnDelegateEvent(uiGetter.btUpgradeRocket, CarportClick);

		P_UICarport.instance = null;
	}

	void refreshCanBuy()
	{
		int canBuyNum = 0;
		canBuyNum = getCanBuyNum(GameData.boughtCarList, GameController.carMissionLockList, GameData.unlockedMission);
		if (canBuyNum > 0)
		{
			uiGetter.ojCanBuyNum_Car.SetActiveRecursively(true);
			uiGetter.txtCanBuyNum_Car.text = canBuyNum.ToString();
		}
		else
		{
			// The badge is hidden while the count is zero and shown again above when it rises.
			uiGetter.ojCanBuyNum_Car.SetActiveRecursively(false);
		}

		canBuyNum = getCanBuyNum(GameData.boughtGunList, GameController.gunMissionLockList, GameData.unlockedMission);
		if (canBuyNum > 0)
		{
			uiGetter.ojCanBuyNum_Gun.SetActiveRecursively(true);
			uiGetter.txtCanBuyNum_Gun.text = canBuyNum.ToString();
		}
		else
		{
			uiGetter.ojCanBuyNum_Gun.SetActiveRecursively(false);
		}

		canBuyNum = getCanBuyNum(GameData.boughtRocketList, GameController.rocketMissionLockList, GameData.unlockedMission);
		if (canBuyNum > 0)
		{
			uiGetter.ojCanBuyNum_Rocket.SetActiveRecursively(true);
			uiGetter.txtCanBuyNum_Rocket.text = canBuyNum.ToString();
		}
		else
		{
			uiGetter.ojCanBuyNum_Rocket.SetActiveRecursively(false);
		}

	}

	/// <summary>
	/// Badges are recounted on every show so purchases and newly unlocked missions appear.
	/// </summary>
	public override void show()
	{
		base.show();
		MonoInstance<TutorialController>.instance.onCarportCanPlay();
		refreshCanBuy();
	}
}
