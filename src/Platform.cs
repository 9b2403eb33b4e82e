// Platform bridge: billing and ads are not reachable here; purchases are handed on and never answered paid.
using System;
using UnityEngine;

/// <summary>
/// Bridge to the phone platform: billing, ads and analytics, plus the daily bonus and the
/// time-limited offer clocks, which are kept in PlayerPrefs.
/// </summary>
public class Platform
{
	public static Platform instance = new Platform();

	/// <summary>
	/// Coin packs, index i matching payhaoxin row i and the store's buy buttons: coins given and
	/// the price in yuan.
	/// </summary>
	public static int[] COINS_ADD = new int[] { 60000, 100000, 150000, 250000, 350000, 500000 };
	public static int[] MONEY_SPEND = new int[] { 6, 8, 10, 12, 15, 20 };

	public const int LIMITED_TIME_OFFER_SECONDS = 24 * 3600;

	public static float lanuchWaitTime = 2f;
	public static bool hasWaitFakeLoadingOver = false;
	public static bool hasMainMenuShowFullScreen = false;
	public static bool hasShowDailyBonus = false;

	private const string KEY_LAST_CLAIMED_DAY = "daily_bonus_last_claimed_day";
	private const string KEY_NEXT_BONUS_DATE = "daily_bonus_next_date";
	private const string KEY_LIMITED_OFFER_END = "limited_time_offer_end";

	#region daily bonus
	/// <summary>
	/// 0 until the first claim, then the day number (1..DAILY_BONUS_CICLE) last claimed.
	/// </summary>
	public int lastClaimedDailyBonusDayNumber
	{
		get
		{
			return PlayerPrefs.GetInt(KEY_LAST_CLAIMED_DAY, 0);
		}
		set
		{
			PlayerPrefs.SetInt(KEY_LAST_CLAIMED_DAY, value);
		}
	}

	/// <summary>
	/// The day from which the next bonus may be claimed; set to the day after a claim.
	/// </summary>
	public DateTime nextBonusDate
	{
		get
		{
			long ticks;
			if (long.TryParse(PlayerPrefs.GetString(KEY_NEXT_BONUS_DATE), out ticks))
			{
				return new DateTime(ticks);
			}
			return DateTime.MinValue;
		}
		set
		{
			PlayerPrefs.SetString(KEY_NEXT_BONUS_DATE, value.Ticks.ToString());
		}
	}

	/// <summary>
	/// Claims on following days count up 1, 2, ... DAILY_BONUS_CICLE and start again at 1; a missed
	/// day, or no claim yet, starts the count at 1.
	/// </summary>
	public int nextBonusDayNumber
	{
		get
		{
			int lastDay = lastClaimedDailyBonusDayNumber;
			if (lastDay <= 0 || DateTime.Now.Date > nextBonusDate.Date)
			{
				return 1;
			}
			return lastDay % GameController.DAILY_BONUS_CICLE + 1;
		}
	}

	public bool canShowDailyBonus()
	{
		return DateTime.Now.Date >= nextBonusDate.Date;
	}
	#endregion

	#region time-limited offer
	public static void startTimeLimitedOffer()
	{
		PlayerPrefs.SetString(KEY_LIMITED_OFFER_END, DateTime.Now.AddSeconds(LIMITED_TIME_OFFER_SECONDS).Ticks.ToString());
	}

	/// <summary>
	/// Seconds left of the running offer, 0 when none runs or it has run out.
	/// </summary>
	public static int getRemainLimitedTime()
	{
		long ticks;
		if (!long.TryParse(PlayerPrefs.GetString(KEY_LIMITED_OFFER_END), out ticks))
		{
			return 0;
		}
		double remain = (new DateTime(ticks) - DateTime.Now).TotalSeconds;
		return (int)Math.Min(Math.Max(remain, 0), LIMITED_TIME_OFFER_SECONDS);
	}

	public static void completeCurrentTimeLimitedOffer()
	{
		PlayerPrefs.SetString(KEY_LIMITED_OFFER_END, string.Empty);
	}
	#endregion

	#region billing
	public static void init()
	{
	}

	public static void createBilling()
	{
	}

	/// <summary>
	/// Hands coin pack index on to the billing SDK and answers true: the purchase is in its hands,
	/// and coins come only from its payment callback (UIStore), never from here.
	/// </summary>
	public static bool callBilling(int index)
	{
		UIStore._indexStore = index;
		if (CytarenSdk.Instance != null)
		{
			CytarenSdk.Instance.Pay(GameController.payhaoxin[index, 0], GameController.payhaoxin[index, 1], GameController.payhaoxin[index, 2], GameController.payhaoxin[index, 3]);
		}
		return true;
	}

	/// <summary>
	/// No platform wallet here: 0 means none, so GameData reads its own "money" key.
	/// </summary>
	public static int readCoins()
	{
		return 0;
	}

	/// <summary>
	/// No platform wallet here: false means not saved, so GameData writes its own "money" key.
	/// </summary>
	public static bool saveCoins(int coins)
	{
		return false;
	}
	#endregion

	#region ads and platform views
	public static void disableFakeLoading()
	{
	}

	public static void disableFeatureScreen()
	{
	}

	public static void showFeatureView()
	{
	}

	public static void hideFeatureView()
	{
	}

	public static void showFullScreenSmall()
	{
	}

	public static void showFullScreenSmallExit()
	{
	}

	public static void hideFullScreenSmall()
	{
	}

	public static bool isFullScreenSmallShowing()
	{
		return false;
	}

	public static bool willShowFullScreenSamll()
	{
		return false;
	}

	public static void showMoreGames()
	{
		if (CytarenSdk.Instance != null)
		{
			CytarenSdk.Instance.MoreGame();
		}
	}

	public static void rating()
	{
	}

	public static void quitGame()
	{
		Application.Quit();
	}
	#endregion

	#region analytics
	public static void flurryEvent_onEnterGunner(int mission)
	{
		Umeng.GA.StartLevel("gunner_" + mission);
	}

	public static void flurryEvent_onEnterGunnerEndless()
	{
		Umeng.GA.StartLevel("gunner_endless");
	}

	public static void flurryEvent_onExitGunner(int mission, bool isWin)
	{
		if (isWin)
			Umeng.GA.FinishLevel("gunner_" + mission);
		else
			Umeng.GA.FailLevel("gunner_" + mission);
	}

	public static void flurryEvent_onEnterHighway(int mission)
	{
		Umeng.GA.StartLevel("highway_" + mission);
	}

	public static void flurryEvent_onEnterHighwayEndless()
	{
		Umeng.GA.StartLevel("highway_endless");
	}

	public static void flurryEvent_onExitHighway(int mission, bool isWin)
	{
		if (isWin)
			Umeng.GA.FinishLevel("highway_" + mission);
		else
			Umeng.GA.FailLevel("highway_" + mission);
	}

	public static void flurryEvent_onUnlockMission(int mission, int qualityLevel)
	{
	}

	public static void flurryEvent_onBuyCar(int type)
	{
		Umeng.GA.Buy("car_" + type, 1, GameController.carPriceList[type]);
	}

	public static void flurryEvent_onBuyGun(int type)
	{
		Umeng.GA.Buy("gun_" + type, 1, GameController.gunPriceList[type]);
	}

	public static void flurryEvent_onBuyRocket(int type)
	{
		Umeng.GA.Buy("rocket_" + type, 1, GameController.rocketPriceList[type]);
	}
	#endregion
}
