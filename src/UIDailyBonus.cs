/*
 * Daily reward screen. show lays out seven day slots around the current claimable day and adds one
 * to a rotate-table allowance. BonusClick credits that day's money, pushes the next claim date a
 * day ahead and saves. The day number comes from Platform.instance, and the prefab's getter
 * registers both button handlers on this instance.
 */
using System;
using UnityEngine;

public class UIDailyBonus : UIBase
{
	public UIDailyBonusGetter uiGetter;
	private int[] bonusDailyAddList = new int[]{100, 200, 300, 400, 1000};
	private int dailyBonusDay;
	private int dailyBonusIndex;
	
	public static UIDailyBonus instance;
	
	protected void Awake ()
	{
		if ((instance != null) && (instance != this))
		{
			Debug.LogWarning(instance.name + " instance should be singleton!");
		}
		else
		{
			instance = this;
		}
	}

	protected override void internalCreateUI ()
	{
		base.internalCreateUI();
		
		GameObject oj = this.creator.createUI(this.transform, this.prefabName);
		
		if (oj != null)
		{
			uiGetter = oj.GetComponent<UIDailyBonusGetter>();
		}
		
		oj.transform.localPosition = Vector3.zero;
		oj.transform.localScale = Vector3.one;
	}

	protected override MonoBehaviour internalGetUIGetter ()
	{
		return uiGetter;
	}
	
	protected override void internalSetUIGetterNull ()
	{
		uiGetter = null;
	}

	public void CancelClick (GameObject bt)
	{
		MonoInstance<UISwitcher>.instance.backToLastUI();
	}

	public void BonusClick (GameObject bt)
	{
		// Marks the offered day as claimed and sets the next claim time to one day from now before
		// crediting money.
		Platform.instance.lastClaimedDailyBonusDayNumber = Platform.instance.nextBonusDayNumber;
		Platform.instance.nextBonusDate = DateTime.Now.AddDays(1);

		MonoInstance<UISwitcher>.instance.backToLastUI();
		MonoInstance<AudioController>.instance.play(AudioType.GET_MONEY);
		GameData.money += GameController.dailyBonusMoneyList[this.dailyBonusIndex];
		UIHead.instance.refreshMoney(GameData.money);

		if (UIMainMenu.instance != null)
		{
			UIMainMenu.instance.refreshTitle();
		}
		GameData.saveAllData();
		
		bt.transform.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, true);
	}
	
	
	protected void OnDestroy ()
	{
		instance = null;
	}

	private void setBonusDayPos (Transform posHolder, GameObject ojDayContanier)
	{
		ojDayContanier.transform.parent = posHolder;
		ojDayContanier.transform.localPosition = Vector3.zero;
	}

	public override void show ()
	{
		base.show();
		
		this.dailyBonusDay = Platform.instance.nextBonusDayNumber;
		// Day numbers are one-based and capped at the seventh slot; day 9 gives index 6.
		this.dailyBonusIndex = this.dailyBonusDay - 1;
		if (this.dailyBonusIndex > 6)
		{
			this.dailyBonusIndex = 6;
		}

		for (int i = 0; i < 7; i++)
		{
			if (i < this.dailyBonusIndex)
			{
				this.setBonusDayPos(this.uiGetter.posList[i], this.uiGetter.bonusContainerList[i]);
				this.uiGetter.collecttext[i].text = "已领取";
				this.uiGetter.spriteDaylList[i].spriteName = "day_" + (i + 1);
			}
			else if (i == this.dailyBonusIndex)
			{
				this.setBonusDayPos(this.uiGetter.posList[i], this.uiGetter.currentBonusContainer);
				this.uiGetter.spriteCurrentDay.spriteName = "day_" + (i + 1);
			}
			else
			{
				// Slots after the current day reuse bonusContainerList one index lower, since
				// currentBonusContainer fills one slot; with index 2, slots 0 and 1 take entries 0
				// and 1, slot 2 takes the current container, and slots 3 to 6 take entries 2 to 5.
				this.setBonusDayPos(this.uiGetter.posList[i], this.uiGetter.bonusContainerList[(i - 1)]);
				this.uiGetter.collecttext[(i - 1)].text = "可领取";
				this.uiGetter.spriteDaylList[(i - 1)].spriteName = "day_" + (i + 1);
			}
		}

		UIHead.instance.hideImp();


		// The count rises on every show, not on claim.
		GameData.remainRotateTableCount++;
		
		this.uiGetter.txtCurrentMoneyAdd.text = GameController.dailyBonusMoneyList[this.dailyBonusIndex].ToString();

		// Once the static flag is set, later shows skip this; the small full-screen view also
		// needs hasFirstEnterGame.
		if (Platform.hasMainMenuShowFullScreen == false)
		{
			Platform.hasMainMenuShowFullScreen = true;
			if (GameData.hasFirstEnterGame)
			{
				Platform.showFullScreenSmall();
			}
		}
	}
}
