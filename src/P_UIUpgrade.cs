/*
 * Runs an upgrade and shop screen that steps through cars, guns or rockets one sub-type at a time.
 * It puts each sub-type in one of three states (locked, unlocked but not bought, or bought) and
 * lets the player unlock it, buy it or raise its stats with in-game money. setUpgradeType must run
 * first, because it binds the per-category arrays that nearly every other method indexes by
 * currentSubType. UpgradeClick handles this screen's buttons and also the buttons of the confirm
 * and unlock dialogs it opens, since it passes itself to them as their callback. Moving between
 * sub-types is a timed hide-then-show cycle that Update drives through switchState.
 */
using UnityEngine;
using System;

public class P_UIUpgrade : UIBase
{
	#region 变量
	public P_UIUpgradeGetter uiGetter;
	/// <summary>
	/// Length in seconds of each half of the switch animation, and also the delay before base.hide
	/// runs.
	/// </summary>
	private const float swichHideTime = 0.5f;
	/// <summary>
	/// NULL means idle; the previous, next and unlock buttons do nothing unless the screen is idle.
	/// </summary>
	public SwitchState switchState = SwitchState.NULL;
	public UIUpgradeType upgradeType = UIUpgradeType.CAR;
	/// <summary>
	/// State of the sub-type on display, recomputed by refreshState after each selection change.
	/// </summary>
	public State state = State.BOUGHT;
	/// <summary>
	/// Bound by reference to a GameData array, so setting an entry to true marks that sub-type as
	/// bought in the shared data; its length is how many sub-types previous and next cycle through.
	/// </summary>
	private bool[] boughtList;
	[HideInInspector]
	public int enterTypeIndex;
	private int[] priceList;
	private int[] UnlockPriceList;
	String[] nameList;
	private int[] missionLockList;
	/// <summary>
	/// Indexed [subType, currentLevel, property] to get the price of the next level of that
	/// property.
	/// </summary>
	private int[,,] upgradPriceList;
	/// <summary>
	/// Indexed [subType, property]; it shares the GameController array, so upgrades written here
	/// are kept there.
	/// </summary>
	private int[,] levelList;
	private string UnlockType = null;
	
	public bool isBuyShowSureDialog = true;
	/// <summary>
	/// Seconds spent in the current switch phase; it is reset to 0 at each phase change.
	/// </summary>
	private float timeFlag;
	public static P_UIUpgrade instance;
	private int currentUpgradePropertyCount;
	private const int WEAPON_PROPERTY_AMOUNTS = 4;
	private const int CAR_PROPERTY_AMOUNTS = 4;
	/// <summary>
	/// Row of the upgrade button clicked last, used later when the confirm dialog's OK arrives.
	/// </summary>
	private int currentUpgradeIndex;
	private int currentSubType;
	/// <summary>
	/// Price set when a dialog opens and charged only when that dialog is confirmed.
	/// </summary>
	private int currentMoneyNeed;
	private int[] priceExtraList;
	private int index;
	/// <summary>
	/// Maps each of the four visible rows to a property column of levelList; upgradeItem and
	/// showSureDialog read the column through it.
	/// </summary>
	private int[] propertyIndexList = new int[4];
	#endregion
	
	public enum UIUpgradeType
	{
		CAR,
		GUN,
		ROCKET
	}
	
	public enum State
	{
		LOCKED,
		UNLOCKED_NOT_BOUGHT,
		BOUGHT,
	}
	
	public enum SwitchState
	{
		NULL,
		SWITCH_HIDE,
		SWITCH_SHOW
	}
	
	#region implemented abstract members
	protected override void internalCreateUI ()
	{
		GameObject uiObject = creator.createUI(transform,prefabName);
		if(uiObject != null){
			uiGetter = uiObject.GetComponent<P_UIUpgradeGetter>();
		}
	}
	
	protected override MonoBehaviour internalGetUIGetter ()
	{
		return uiGetter;
	}
	
	protected override void internalSetUIGetterNull()
	{
		uiGetter = null;
	}
	#endregion
	
	
	/// <summary>
	/// Needs uiGetter to be set already, because it registers UpgradeClick on the buy, previous,
	/// next and unlock buttons and on the four upgrade rows.
	/// </summary>
	protected void Awake()
	{
	
		// A second instance only logs a warning and leaves the first as instance, but it still
		// wires its own buttons.
		if(instance != null && instance!=this){
			Debug.LogWarning(instance.name + " instance should be singleton!");
		}else{
			instance = this;
			state = State.BOUGHT;
		}
		AddBtnDelegateEvent(uiGetter.btBuy,UpgradeClick);
		AddBtnDelegateEvent(uiGetter.btLast,UpgradeClick);
		AddBtnDelegateEvent(uiGetter.btNext,UpgradeClick);
		AddBtnDelegateEvent(uiGetter.btUnlock,UpgradeClick);
		for(int i=0;i<4;i++)
		{
			AddBtnDelegateEvent(uiGetter.btUpgradeList[i],UpgradeClick);
		}
		return ;
	}
	
	/// <summary>
	/// When the screen is left, an unowned sub-type sends the switcher back to the one shown on
	/// entry; an owned one becomes GameController's active car, gun or rocket.
	/// </summary>
	public void checkSelectResult()
	{
		refreshState();
		if(state != State.BOUGHT)
		{
			MonoInstance<P_GameStateController>.instance.curerntSwitcher.toIndex(enterTypeIndex,false);
		}
		else if(upgradeType == UIUpgradeType.CAR)
		{
			GameController.carType = currentSubType;
		}
		else if(upgradeType == UIUpgradeType.GUN)
		{
			GameController.gunType = currentSubType;
		}
		else
		{
			GameController.rocketType = currentSubType;
		}
	}
	
	private void showSureunlockBuyDialognew()
	{
		int condition = UnlockPriceList[currentSubType];
		// Tells cars from weapons by comparing array references, so it depends on setUpgradeType
		// having bound the car lists.
		bool isCar = (UnlockPriceList == GameController.CarUnlockPriceList);
		int type = currentSubType;
		P_UIUnlockBuyDialog.instance.showDialogAdd(condition,isCar,type,UnlockDialog);
		return ;
	}
	
    /// <summary>
    /// Later returns to the previous UI. Unlock/Buy marks the item bought, starts the switch
    /// animation and logs the purchase. Either way the callback is then removed from the dialog.
    /// </summary>
    public void UnlockDialog(GameObject bt){
		if(P_UIUnlockBuyDialog.instance.uiGetter!=null)
		{
			if(bt == P_UIUnlockBuyDialog.instance.uiGetter.btLater||bt == P_UIUnlockBuyDialog.instance.uiGetter.btUnlock_Buy)
			{
				if(bt == P_UIUnlockBuyDialog.instance.uiGetter.btLater)
				{
					UISwitcher.instance.backToLastUI();
				}
				else if(bt == P_UIUnlockBuyDialog.instance.uiGetter.btUnlock_Buy)
				{
					boughtList[currentSubType] = true;
					switchState = SwitchState.SWITCH_HIDE;
					hideStateView();
					UISwitcher.instance.backToLastUI();
					AudioController.instance.play(AudioType.UPGRADE);
					logBuyEvent();
				}
				P_UIUnlockBuyDialog.instance.UnlockDestoryShowDialog(UnlockDialog);
			}				
		}
   }

	/// <summary>
	/// Checks bt in order: the upgrade rows (which return early), this screen's own buttons, the
	/// unlock-buy dialog's buttons, then the confirm dialog's buttons.
	/// </summary>
	public void UpgradeClick(GameObject bt)
	{
		for(int i=0;i<currentUpgradePropertyCount;i++)
		{
			if(bt == uiGetter.btUpgradeList[i])
			{
				currentUpgradeIndex = i;
				// On cars, row 3 shows nitro capacity fixed at sub-type + 1, so clicking it never
				// opens an upgrade dialog.
				if ((levelList == GameController.carLevelList) && (currentUpgradeIndex == 3))
				{
					return;
				}
				showSureDialog();
				return;
			}
		}
		if(bt == uiGetter.btLast)
		{
			if(switchState == SwitchState.NULL)
			{
				// currentSubType changes at once, but hideStateView still animates out the old
				// state; Update calls switchTo once the hide phase ends.
				toLastIndex();
				switchState = SwitchState.SWITCH_HIDE;
				hideStateView();
			}
		}
		else if(bt == uiGetter.btNext)
		{
			if(switchState == SwitchState.NULL)
			{
				toNextIndex();
				switchState = SwitchState.SWITCH_HIDE;
				hideStateView();
			}
		}
		else if(bt == uiGetter.btUnlock)
		{
			if(switchState == SwitchState.NULL)
			{
				showSureUnlockBuyDialog();
			}
		}
		else if(bt == uiGetter.btBuy)
		{
			Debug.Log("currentisbuysuredialog_state="+isBuyShowSureDialog);
			// When the confirm is skipped, the flag is set back to true afterwards, so only one
			// purchase bypasses the dialog.
			if(isBuyShowSureDialog)
			{
				showSureDialog();
			}
			else
			{
				currentMoneyNeed = priceList[currentSubType];
				GameData.money -= currentMoneyNeed;
				UIHead.instance.refreshMoney(GameData.money);
				boughtList[currentSubType] = true;
				switchState = SwitchState.SWITCH_HIDE;
				hideStateView();
				AudioController.instance.play(AudioType.UPGRADE);
				isBuyShowSureDialog = true;
				logBuyEvent();
			}
		}
		
		// Buttons of the dialog opened by showSureUnlockBuyDialog, whose currentMoneyNeed already
		// includes the locked extra.
		if(P_UIUnlockBuyDialog.instance.uiGetter!=null)
		{
			if(bt == P_UIUnlockBuyDialog.instance.uiGetter.btLater||bt == P_UIUnlockBuyDialog.instance.uiGetter.btUnlock_Buy||bt == P_UIUnlockBuyDialog.instance.uiGetter.Cancelbt)
			{
				if(bt == P_UIUnlockBuyDialog.instance.uiGetter.btLater||bt == P_UIUnlockBuyDialog.instance.uiGetter.Cancelbt)
				{
					UISwitcher.instance.backToLastUI();
				}
				else if(bt == P_UIUnlockBuyDialog.instance.uiGetter.btUnlock_Buy)
				{
					// If money is short, the store opens as a dialog and nothing is bought.
					if(GameData.money >= currentMoneyNeed)
					{
						GameData.money -= currentMoneyNeed;
						UIHead.instance.refreshMoney(GameData.money);
						boughtList[currentSubType] = true;
						switchState = SwitchState.SWITCH_HIDE;
						hideStateView();
						UISwitcher.instance.backToLastUI();
						AudioController.instance.play(AudioType.UPGRADE);
						logBuyEvent();
					}
					else
					{
						UIStore.instance.refreshMoney(GameData.money);
						UIStore.instance.isDialog = true;
						UISwitcher.instance.changeUI(UIStore.instance);
					}
				}
				P_UIUnlockBuyDialog.instance.UnlockDestoryShowDialog(UpgradeClick);
			}				
		}
		
		// Buttons of the confirm dialog: OK upgrades a stat for an owned item or buys an unlocked
		// one, depending on state.
		if(bt == UISureDialog.instance.uiGetter.btCancel || bt == UISureDialog.instance.uiGetter.btOk
			||bt == UISureDialog.instance.uiGetter.btCancel2)
		{
			if(bt == UISureDialog.instance.uiGetter.btOk)
			{
				if(state == State.BOUGHT)
				{
					// upgradeItem returns false only when money is short, and then the store opens
					// instead.
					if(upgradeItem(currentUpgradeIndex))
					{
						UISwitcher.instance.backToLastUI();
					}
					else
					{
						UIStore.instance.refreshMoney(GameData.money);
						UIStore.instance.isDialog = true;
						UISwitcher.instance.changeUI(UIStore.instance);
					}
				}
				else if(state == State.UNLOCKED_NOT_BOUGHT)
				{
					if(GameData.money >= currentMoneyNeed)
					{
						GameData.money -= currentMoneyNeed;
						UIHead.instance.refreshMoney(GameData.money);
						boughtList[currentSubType] = true;
						switchState = SwitchState.SWITCH_HIDE;
						hideStateView();
						UISwitcher.instance.backToLastUI();
						AudioController.instance.play(AudioType.UPGRADE);
						logBuyEvent();
					}
					else
					{
						UIStore.instance.refreshMoney(GameData.money);						
						UIStore.instance.isDialog = true;
						UISwitcher.instance.changeUI(UIStore.instance);
					}
				}
			}
			else if(bt == UISureDialog.instance.uiGetter.btCancel || bt == UISureDialog.instance.uiGetter.btCancel2)
			{
				UISwitcher.instance.backToLastUI();
			}
			// Removes this handler from the confirm dialog after any of its buttons is pressed.
			UISureDialog.instance.DestoryShowDialog(UpgradeClick);
		}
	}
	
	/// <summary>
	/// Unregisters the same buttons that Awake registered, and clears the static instance when this
	/// object is it.
	/// </summary>
	protected void OnDestroy()
	{
		RemoveBtnDelegateEvent(uiGetter.btBuy,UpgradeClick);
		RemoveBtnDelegateEvent(uiGetter.btLast,UpgradeClick);
		RemoveBtnDelegateEvent(uiGetter.btNext,UpgradeClick);
		RemoveBtnDelegateEvent(uiGetter.btUnlock,UpgradeClick);
		for(int i=0;i<4;i++)
		{
			RemoveBtnDelegateEvent(uiGetter.btUpgradeList[i],UpgradeClick);
		}
		if(instance == this)
			instance = null;
	}

	
	/// <summary>
	/// Car rows map straight to level columns 0 to 2, so propertyIndexList is the identity for
	/// them. Row 3 only displays nitro capacity and always has its button off.
	/// </summary>
	private void refreshCarUpgradeView()
	{
		refreshItemView(uiGetter.upgradeItems[0],GameTextDes.Instance.text_durability,GameController.carLevelList[currentSubType,0]);
		refreshItemView(uiGetter.upgradeItems[1],GameTextDes.Instance.text_gravity,GameController.carLevelList[currentSubType,1]);
		refreshItemView(uiGetter.upgradeItems[2],GameTextDes.Instance.text_alerter,GameController.carLevelList[currentSubType,2]);
		refreshItemView(uiGetter.upgradeItems[3],GameTextDes.Instance.text_nitroCap,currentSubType+1);
	
		propertyIndexList[0] = 0;
		propertyIndexList[1] = 1;
		propertyIndexList[2] = 2;
		
		bool isFull = false;
		// Level 5 is the maximum; a row at 5 has its upgrade button turned off.
		if(GameController.carLevelList[currentSubType,0] >= 5)
		{
			isFull = true;
		}
		uiGetter.upgradeItems[0].setIsUpgraded(!isFull);
	
		isFull = false;
		if(GameController.carLevelList[currentSubType,1] >= 5)
		{
			isFull = true;
		}
		uiGetter.upgradeItems[1].setIsUpgraded(!isFull);
		
		isFull = false;
		if(GameController.carLevelList[currentSubType,2] >= 5)
		{
			isFull = true;
		}
		uiGetter.upgradeItems[2].setIsUpgraded(!isFull);

		uiGetter.upgradeItems[3].setIsUpgraded(false);
	}
	
	/// <summary>
	/// Sets a row's label and fills its bar to upgradeLevel out of 5.
	/// </summary>
	private void refreshItemView(P_UIUpgradeItem item,string name,int upgradeLevel)
	{
		item.setName(name);
		item.refreshLevelProgress(upgradeLevel);
	}
	

	
	
	public void refreshPropertyBar()
	{
		// Redraws only while the UI object is active, so calls made while it is hidden change
		// nothing.
		if(uiGetter.gameObject.active)
		{
			switch(upgradeType)
			{
			case UIUpgradeType.CAR:
				refreshCarUpgradeView();
				break;
			case UIUpgradeType.GUN:
				refreshGunUpgradeView();
				break;
				
			case UIUpgradeType.ROCKET:
				refreshRocketUpgradeView();
				break;
			}
		}
	}
	
	private void refreshGunUpgradeView()
	{				
		refreshWeaponUpgradeView(GameController.getGunProperty(currentSubType),levelList,currentSubType);
	}

	private void refreshRocketUpgradeView()
	{
		refreshWeaponUpgradeView(GameController.getRocketProperty(currentSubType),levelList,currentSubType);
	}
	
	/// <summary>
	/// Rockets take power and range stars from two separate tables; star i is lit when i &lt;
	/// count, so a count of 3 lights stars 0 to 2.
	/// </summary>
	private void refreshStars(int index)
	{
		int powerStarCount = GameController.rocketPowerStars[index];
		int rangeStarCount = GameController.rocketRangeStars[index];
		for(int i=0;i<uiGetter.imgStarsPower.Length;i++)
		{
			uiGetter.imgStarsPower[i].enabled = i < powerStarCount;
		}
		for(int i=0;i<uiGetter.imgStarsRange.Length;i++)
		{
			uiGetter.imgStarsRange[i].enabled = i < rangeStarCount;
		}
		string rangeStr = GameTextDes.Instance.text_range;
		string powerStr = GameTextDes.Instance.text_power;
		uiGetter.ojDescribe.transform.FindChild("labe_range").gameObject.GetComponent<UILabel>().text = rangeStr;
		uiGetter.ojDescribe.transform.FindChild("labe_power").gameObject.GetComponent<UILabel>().text = powerStr;
	}
	
	private void refreshCarAndMachineGunStars(int index){
		int powerStarCount;
		int rangeStarCount;
		
		// Cars and guns read one table for both rows.
		powerStarCount = GameController.car_machinegun_stars[index];//修改为普通机枪和小车的显示策略一样
		rangeStarCount = GameController.car_machinegun_stars[index];
		if (upgradeType == UIUpgradeType.GUN)//修改为普通机枪和小车的显示策略一样
		{
			// For guns the range row shows the complement, so 4 power stars give 2 accuracy stars.
			rangeStarCount = 6 - rangeStarCount;
		}
		for(int i=0;i<uiGetter.imgStarsPower.Length;i++)
		{
			uiGetter.imgStarsPower[i].enabled = i < powerStarCount;
			
		}
		for(int i=0;i<uiGetter.imgStarsRange.Length;i++)
		{
			uiGetter.imgStarsRange[i].enabled = i < rangeStarCount;
		}
		
		string rangeStr = string.Empty;
		string powerStr = string.Empty;
		// For cars the "range" row is labelled power and the "power" row durability.
		if(upgradeType == UIUpgradeType.CAR)
		{			
			rangeStr = GameTextDes.Instance.text_power;
			powerStr = GameTextDes.Instance.text_durability;
		}		
		else
		{
			rangeStr = GameTextDes.Instance.text_accu;
			powerStr = GameTextDes.Instance.text_power;
		}
		uiGetter.ojDescribe.transform.FindChild("labe_range").gameObject.GetComponent<UILabel>().text = rangeStr;
		uiGetter.ojDescribe.transform.FindChild("labe_power").gameObject.GetComponent<UILabel>().text = powerStr;
	}
	
	/// <summary>
	/// A bought item is always BOUGHT. Otherwise the item is unlocked only when the unlocked
	/// mission is strictly greater than its lock mission, so a lock of 3 needs mission 4.
	/// </summary>
	private void refreshState()
	{
		if(boughtList[currentSubType])
		{
			state = State.BOUGHT;
		}
		else if(GameController.getUnlockedMission() > missionLockList[currentSubType])
		{
			state = State.UNLOCKED_NOT_BOUGHT;
		}
		else{
			state = State.LOCKED;
		}
	}
	
	/// <summary>
	/// Fills rows in property order, one for each stat above 0.01. Rows beyond four, or fewer than
	/// four filled rows, leave propertyIndexList with entries from an earlier refresh, so rows left
	/// unfilled are not upgradable.
	/// </summary>
	private void refreshWeaponUpgradeView(WeaponProperty property,int[,] levelList,int type)
	{
		if(GameController.isLog)
			Debug.Log(property);
		// Index of the last filled row; it stays -1 if no stat is above 0.01.
		int listIndex = -1;
		if(property.amounts > 0.01f)
		{
			listIndex++;
			if(PlayerPrefs.GetInt("RocketAmount",0)==1)//火箭弹滿級
			{
				// With this flag set, the ammo row shows a full bar whatever its stored level is.
				// The enable check below still uses the stored level.
				refreshItemView(uiGetter.upgradeItems[listIndex],GameTextDes.Instance.text_ammocap,5);
			}
			else
			{
				refreshItemView(uiGetter.upgradeItems[listIndex],GameTextDes.Instance.text_ammocap,levelList[type,0]);
			}
			propertyIndexList[listIndex] = 0;
		}
		if(property.magazineSize > 0.01f)
		{
			listIndex++;
		   refreshItemView(uiGetter.upgradeItems[listIndex],GameTextDes.Instance.text_magsize,levelList[type,1]);
			propertyIndexList[listIndex] = 1;
		}
		if(property.damage > 0.01f)
		{
			listIndex++;
			refreshItemView(uiGetter.upgradeItems[listIndex],GameTextDes.Instance.text_power,levelList[type,2]);
			propertyIndexList[listIndex] = 2;
		}
		if(property.damgeRadius > 0.01f)
		{
			listIndex++;
			refreshItemView(uiGetter.upgradeItems[listIndex],GameTextDes.Instance.text_range,levelList[type,3]);
			propertyIndexList[listIndex] = 3;
		}
		if(property.attackRange > 0.01f)
		{
			listIndex++;
			refreshItemView(uiGetter.upgradeItems[listIndex],GameTextDes.Instance.text_atkrange,levelList[type,4]);
			propertyIndexList[listIndex] = 4;
		}
		if(property.rate > 0.01f)
		{
			listIndex++;
		   refreshItemView(uiGetter.upgradeItems[listIndex],GameTextDes.Instance.text_fireRate,levelList[type,5]);
			propertyIndexList[listIndex] = 5;
		}
		if(property.accuracy > 0.01f)
		{
			listIndex++;
			refreshItemView(uiGetter.upgradeItems[listIndex],GameTextDes.Instance.text_accu,levelList[type,6]);
			propertyIndexList[listIndex] = 6;
		}
		if(property.controlTime > 0.01f)
		{
			listIndex++;
			refreshItemView(uiGetter.upgradeItems[listIndex],GameTextDes.Instance.text_ctrlTime,levelList[type,7]);
			propertyIndexList[listIndex] = 7;
		}
		
		// Enables upgrading on every filled row whose mapped level is below 5.
		for(int i=0;i<propertyIndexList.Length;i++)
		{
			if(i > listIndex || levelList[type,propertyIndexList[i]] >= 5)
			{
				uiGetter.upgradeItems[i].setIsUpgraded(false);
			}
			else
			{
				uiGetter.upgradeItems[i].setIsUpgraded(true);
			}
		}
	}
	

	
	/// <summary>
	/// Binds every per-category array by reference, starts on GameController's active sub-type,
	/// records it in enterTypeIndex and computes state. It must run before show, the refresh
	/// methods or UpgradeClick.
	/// </summary>
	public void setUpgradeType(UIUpgradeType type)
	{
		upgradeType = type;
		if(upgradeType == UIUpgradeType.CAR){
			// Both constants are 4, so UpgradeClick scans four rows in every category.
			currentUpgradePropertyCount = CAR_PROPERTY_AMOUNTS;
		}else{
			currentUpgradePropertyCount = WEAPON_PROPERTY_AMOUNTS;
		}
		switch(upgradeType)
		{
			case UIUpgradeType.CAR:
				boughtList = GameData.boughtCarList;
				currentSubType = GameController.carType;
				priceList = GameController.carPriceList;
				priceExtraList = GameController.carPriceList_LockedExtra;
				missionLockList = GameController.carMissionLockList;
				nameList = GameController.carNameList;
				upgradPriceList = GameController.carUpgradePriceList;
				levelList = GameController.carLevelList;
				UnlockPriceList = GameController.CarUnlockPriceList;
			    UnlockType = UIUpgradeType.CAR.ToString();
				break;
			case UIUpgradeType.GUN:
				boughtList = GameData.boughtGunList;
				currentSubType = GameController.gunType;
				priceList = GameController.gunPriceList;
				priceExtraList = GameController.gunPriceList_LockedExtra;
				missionLockList = GameController.gunMissionLockList;
				nameList = GameController.gunNameList;
				upgradPriceList = GameController.gunUpgradePriceList;
				levelList = GameController.gunLevelList;
				UnlockPriceList = GameController.GunUnlockpricelist;
			    UnlockType = UIUpgradeType.GUN.ToString();
				break;
			case UIUpgradeType.ROCKET:
				boughtList = GameData.boughtRocketList;
				currentSubType = GameController.rocketType;
				priceList = GameController.rocketPriceList;
				priceExtraList = GameController.rocketPriceList_LockedExtra;
				missionLockList = GameController.rocketMissionLockList;
				nameList = GameController.rocketNameList;
				upgradPriceList = GameController.rocketUpgradePriceList;
				levelList = GameController.rocketLevelList;
				UnlockPriceList = GameController.RocketUnlockpriccelist;
			    UnlockType = UIUpgradeType.ROCKET.ToString();
				break;
		}
		enterTypeIndex = currentSubType;
		refreshState();
	}
	
	public override void show ()
	{
		base.show ();
		// Starting in SWITCH_SHOW keeps navigation clicks ignored until Update has counted
		// swichHideTime.
		switchState = SwitchState.SWITCH_SHOW;
		showStateView();
		if(!boughtList[currentSubType]){	
			TutorialController.instance.onRocketViewEnter();
		}
		// Rocket stars are drawn only once the first rocket is owned.
		if(upgradeType == UIUpgradeType.ROCKET && GameData.boughtRocketList[0])
			refreshStars(currentSubType);
		else if(upgradeType != UIUpgradeType.ROCKET)
		{
			refreshCarAndMachineGunStars(currentSubType);
		}
	}
	
	/// <summary>
	/// LOCKED shows only the unlock button, UNLOCKED_NOT_BOUGHT shows the buy panel with its price,
	/// and BOUGHT shows the property bar and redraws its rows. The name is always animated in.
	/// </summary>
	private void showStateView()
	{
		switch(state)
		{
		case State.LOCKED:
			uiGetter.ojPropertyBar.SetActiveRecursively(false);
			uiGetter.ojBuy.SetActiveRecursively(false);
			startShowLock();
			break;
		case State.UNLOCKED_NOT_BOUGHT:
			uiGetter.ojPropertyBar.SetActiveRecursively(false);
			uiGetter.btUnlock.gameObject.SetActive(false);
			startShowBuy();
			uiGetter.txtPrice.text = priceList[currentSubType].ToString();
			break;
		case State.BOUGHT:
			uiGetter.ojBuy.SetActiveRecursively(false);
			startShowPropertyBar();
			uiGetter.btUnlock.gameObject.SetActive(false);
			refreshPropertyBar();
			break;
		}
		startShowName();
		uiGetter.txtName.text = nameList[currentSubType];
	}
	
	/// <summary>
	/// For an owned item, the price is looked up at the current level of the property mapped to the
	/// clicked row; at level 5 no dialog opens. For an unlocked item, the price is priceList.
	/// </summary>
	private void showSureDialog()
	{
		if(state == State.BOUGHT)
		{
			int listIndex = propertyIndexList[currentUpgradeIndex];			
			int currentLevel = levelList[currentSubType,listIndex];
			index = currentLevel;
			if(currentLevel < 5)
			{
			
				currentMoneyNeed = upgradPriceList[currentSubType,currentLevel,listIndex];
				UISureDialog.instance.isAddToUIStack = false;
				UISureDialog.instance.showSureDialog1("需要花费"+currentMoneyNeed+"金币,"+GameTextDes.Instance.text_title_upgrade,UpgradeClick,true,false,false);
				
			}
		}
		else if(state == State.UNLOCKED_NOT_BOUGHT)
		{
			currentMoneyNeed = priceList[currentSubType];
			UISureDialog.instance.isAddToUIStack = false;
			
			UISureDialog.instance.showSureDialog1(GameTextDes.Instance.text_title_sureBuy,UpgradeClick,true,false,false);
		}
	}
	

	/// <summary>
	/// Lets a locked item be bought early: the price is the normal price plus the locked extra, so
	/// 1000 plus 500 gives 1500. The condition shown is lock + 1, matching refreshState's strict
	/// comparison.
	/// </summary>
	private void showSureUnlockBuyDialog()
	{
		int condition = missionLockList[currentSubType] + 1 ;
		int currentMoneyNeedNoLock = priceList[currentSubType];
		int currentMoneyNeedExtraLock = priceExtraList[currentSubType];
		currentMoneyNeed = currentMoneyNeedNoLock + currentMoneyNeedExtraLock;
		bool isCar = (priceList == GameController.carPriceList);
		P_UIUnlockBuyDialog.instance.showDialog(isCar,condition,currentMoneyNeed,currentMoneyNeedNoLock,UpgradeClick);
	}
	
	
	/// <summary>
	/// Called by Update between the hide and show phases: it moves the 3D switcher to the new
	/// sub-type, then updates state and stars.
	/// </summary>
	private void switchTo()
	{
		if(MonoInstance<P_GameStateController>.instance.curerntSwitcher!=null)
			MonoInstance<P_GameStateController>.instance.curerntSwitcher.toIndex(currentSubType,true);
		refreshState();
		if(upgradeType == UIUpgradeType.ROCKET)
		refreshStars(currentSubType);
		else
		{
			refreshCarAndMachineGunStars(currentSubType);
		}
	}
	private void toNextIndex()
	{
		// Wraps around, so with 4 sub-types, 3 goes to 0.
		currentSubType = (currentSubType+1)%boughtList.Length;
	}
	
	private void toLastIndex()
	{
		// Adding Length keeps the value non-negative, so 0 goes to 3 rather than -1.
		currentSubType = (currentSubType-1+boughtList.Length)%boughtList.Length;
	}
	
	/// <summary>
	/// The hide phase lasts swichHideTime. Then switchTo runs, the old state's panel is turned off
	/// if the state changed, the new state is shown, and after another swichHideTime the screen is
	/// idle again.
	/// </summary>
	void Update()
	{
		switch(switchState)
		{
			case SwitchState.NULL:
				break;
			case SwitchState.SWITCH_HIDE:
				timeFlag += Time.deltaTime;
				if(timeFlag > swichHideTime)
				{
					State lastState = state;
					switchTo();
					if(lastState != state)
					{
						switch(lastState)
						{
						case State.LOCKED:
							uiGetter.btUnlock.gameObject.SetActive( false);
							break;
						case State.UNLOCKED_NOT_BOUGHT:
							uiGetter.ojBuy.SetActiveRecursively(false);
							break;
						case State.BOUGHT:
							uiGetter.ojPropertyBar.SetActiveRecursively(false);
							break;
						}
					}
					showStateView();
					timeFlag = 0;
					switchState = SwitchState.SWITCH_SHOW;
				}
				break;
				
			case SwitchState.SWITCH_SHOW:
				timeFlag += Time.deltaTime;
				if(timeFlag > swichHideTime)
				{
					timeFlag = 0;
					switchState = SwitchState.NULL;
				}
				break;
		}
	}
	
	/// <summary>
	/// Plays out-animations for the buy panel or the property bar only; the lock button has no
	/// out-animation here.
	/// </summary>
	private void hideStateView()
	{
		switch(state)
		{
		case State.UNLOCKED_NOT_BOUGHT:
			startHideBuy();
			break;
		case State.BOUGHT:
			startHidePropertyBar();
			break;			
		}
		startHideName();
	}
	
	
	/// <summary>
	/// Saves all game data, then delays base.hide by swichHideTime with Invoke so the
	/// out-animations can play first.
	/// </summary>
	public override void hide ()
	{
		hideStateView();
		uiGetter.btUnlock.gameObject.SetActive( false );
		if(UISwitcher.instance.getCurrentUI(false) == P_UICarport.instance)
		MonoInstance<P_GameStateController>.instance.hideCurrentFeature();
		GameData.saveAllData();
		Invoke("doHide",swichHideTime);
	}
	
	private void doHide()
	{
		base.hide();
	}
	
	
	public void startShowName()
	{
		uiGetter.ojName.transform.localPosition = new Vector3(0,0,0);
		uiGetter.ojName.animation.Play("ui_carport_name_in");
	}
	
	public void startHideName()
	{
		uiGetter.ojName.animation.Play("ui_carport_name_out");
	}
	
	private void startShowPropertyBar()
	{
		uiGetter.ojPropertyBar.SetActiveRecursively(true);
		uiGetter.ojPropertyBar.transform.localPosition = new Vector3(0,-0.25f,0);
		uiGetter.ojPropertyBar.animation.Play("ui_carport_propertybar_move_in");
	}
	
	private void startHidePropertyBar()
	{
		uiGetter.ojPropertyBar.animation.Play("ui_carport_propertybar_move_out");
	}
	
	private void startShowBuy()
	{
		uiGetter.ojBuy.SetActiveRecursively(true);
		uiGetter.imgBuyBack.color = new Color(1,1,1,1);
		uiGetter.ojBuy.animation.Play("ui_carport_buy_show");
	}
	
	private void startHideBuy()
	{
		uiGetter.ojBuy.animation.Play("ui_carport_buy_hide");
	}
	

	
	private void startShowLock()
	{
		uiGetter.btUnlock.gameObject.SetActive(true);
	}
	
	private void startHideLock()
	{
		uiGetter.btUnlock.gameObject.SetActive(false);
	}
		
	private void logBuyEvent()
	{
		if(upgradeType == UIUpgradeType.CAR)
		{
			Platform.flurryEvent_onBuyCar(currentSubType);
		}
		else if(upgradeType == UIUpgradeType.GUN)
		{
			Platform.flurryEvent_onBuyGun(currentSubType);
		}
		else
		{
			Platform.flurryEvent_onBuyRocket(currentSubType);
		}
	}
	
	/// <summary>
	/// Charges the currentMoneyNeed set by showSureDialog, raises the mapped level by one up to a
	/// cap of 5, and redraws the rows.
	/// </summary>
	public bool upgradeItem(int index){
		if(currentMoneyNeed > GameData.money)
		{
			return false;
		}
		GameData.money -= currentMoneyNeed;
		UIHead.instance.refreshMoney(GameData.money);
		int listIndex = propertyIndexList[index];
		if(levelList != null && levelList[currentSubType,listIndex] < 5)
		{
			levelList[currentSubType,listIndex]++;
		}
		refreshPropertyBar();
		AudioController.instance.play(AudioType.UPGRADE);
		return true;
	}
	
}
