/*
 * Static hub for the game's balance tables and its mission and scene flow. Most mutable state
 * lives in GameData, reached directly or through the forwarding properties at the end. init must
 * run once before anything reads GameData. Finishing a mission goes through
 * completeCurrentMission, which advances progress and sets the rate-dialog flag, the offer flag
 * and endGameUnlockHint for later screens to read. Scene changes first store a target in
 * nextLevel, which loadingSceneToNextScene loads later. Coin purchases pass through buyMoney and
 * onSuccessBuyMoney, which credit GameData or hand the amount to the onBuyMoney delegate.
 */
using System;
using UnityEngine;

public class GameController
{
	
	#region Declaration
	/// <summary>
	/// Receives the coin amount from onSuccessBuyMoney. When a handler is set, it takes the place
	/// of the default credit and save, so the handler must add the money itself.
	/// </summary>
	public delegate void OnBuyMoney(int money);
	
	public const int CHAPTER_AMOUNTS = 8;
	public const int CHAPTER_MISSION_AMOUNTS = 10;
	public const int DAILY_BONUS_CICLE = 5;
	public const int G_SCENE_AMOUNTS = 4;
	public const int H_SCENE_AMOUNTS = 4;
	public const int LIMITED_TIME_OFFER_AMOUNTS = 1;
	public static bool isinitrocket = false;
	public const int lotteryOnceMorePrice = 3600;
	public const int PROPERTY_LEVEL_AMOUNTS = 6;
	public const int RATE_COUNT = 5;
	public const int RocketCarportUnlockedMission = 2;
	public const int saveMeBasePrice = 200;
	/// <summary>
	/// Scene build indices passed to Application.LoadLevel. Gunner scenes run from
	/// SCENE_GUNNER_START upward, one per G scene, so they are 4 to 7. All highway variants share
	/// SCENE_HIGH_WAY and are told apart by H_SceneIndex.
	/// </summary>
	public const int SCENE_CARPORT = 1;
	public const int SCENE_GUNNER_START = 4;
	public const int SCENE_HIGH_WAY = 3;
	public const int SCENE_LOADING = 2;
	public const int SCENE_MENU = 0;
	public const int speedUpBasePrice = 1500;
	public const int speedUpBasePrice_factor_b = 500;
	public static bool isHmode = false;
	
	public static int[] CarUnlockPriceList = {
		0, 12, 13, 14, 15
	};
	
	public static int[] car_machinegun_stars = {
		1, 2, 3, 4, 5
	};

	public static int MAX_LV_ITEM = 5;

	/// <summary>
	/// isEquipmentUnlocked compares each value plus one with the unlocked-mission count. The -1 for
	/// index 0 therefore matches a count of 0, and 13 matches a count of 14.
	/// </summary>
	public static int[] carMissionLockList = { -1, 13, 27, 41, 57};

	public static string[] carNameList = { "普通战车", "暴力战车", "复仇战车", "警用战车", "统治者战车"};

	public static int[] carPriceList = { 0, 40000, 128000, 320000, 600000};

	public static int[] carPriceList_LockedExtra = { 0, 20000, 64000, 160000, 300000};
	/// <summary>
	/// Shaped [5, 5, 3]. The 5 cars line up with carNameList, and the last dimension's length of 3
	/// matches the three columns UpgradeAllCarMaxLevel raises. In each car's block the prices climb
	/// by level, for example 800, 1600 … 4000 for car 0.
	/// </summary>
	public static int[,,] carUpgradePriceList = { { { 800, 800, 400 }, { 1600, 1600, 800 }, { 2400, 2400, 1200 }, { 3200, 3200, 1600 }, { 4000, 4000, 2000 } }, { { 1600, 1600, 800 }, { 3200, 3200, 1600 }, { 4800, 4800, 2400 }, { 6400, 6400, 3200 }, { 8000, 8000, 4000 } }, { { 4800, 4800, 2400 }, { 9600, 9600, 4800 }, { 14400, 14400, 7200 }, { 19200, 19200, 9600 }, { 24000, 24000, 12000 } }, { { 12000, 12000, 6000 }, { 24000, 24000, 12000 }, { 36000, 36000, 18000 }, { 48000, 48000, 24000 }, { 60000, 60000, 30000 } }, { { 20000, 20000, 10000 }, { 40000, 40000, 20000 }, { 60000, 60000, 30000 }, { 80000, 80000, 40000 }, { 100000, 100000, 50000 } } };
	/// <summary>
	/// Holds 80 entries, one per mission, which is CHAPTER_AMOUNTS × CHAPTER_MISSION_AMOUNTS.
	/// Values below 4 pick a gunner scene, with the value used as G_SceneIndex. Values of 4 and up
	/// pick the highway, with H_SceneIndex = value - 4. For example, entry 3 is 6, which gives
	/// highway variant 2.
	/// </summary>
	private static int[] chapterMissionData = new int[] { 
			0, 4, 1, 6, 0, 4, 1, 0, 6, 1, 5, 0, 6, 2, 4, 0, 6, 1, 4, 2,
			4, 2, 7, 1, 5, 3, 5, 2, 6, 2, 7, 3, 5, 0, 6, 3, 4, 2, 7, 1,
			7, 2, 5, 3, 4, 0, 7, 3, 6, 1, 5, 3, 6, 0, 7, 2, 4, 1, 5, 3,
			4, 1, 7, 3, 5, 2, 6, 0, 7, 3, 5, 2, 6, 0, 7, 3, 4, 1, 5, 2
     };

	public static int[] chapterUnlockNeedStarCount = new int[] { 0, 10, 23, 52, 65, 89, 97, 100 };
	public static int[] dailyBonusMoneyList = new int[] { 3000, 6000, 9000, 12000, 15000, 18000, 21000 };
	public static string endGameUnlockHint = string.Empty;
	public static string endGameUnlockHint_Car;
	public static string endGameUnlockHint_Gun;
	public static string endGameUnlockHint_Level;
	public static string endGameUnlockHint_Rocket;
	public static int G_SceneIndex = 0;
	public static int H_SceneIndex;
	public static GameMode gameMode = GameMode.FAMILY;
	public static int gameOverCount = 0;
	public static int[] gunMissionLockList = { -1, 10, 22, 32, 44 };
	public static string[] gunNameList = { "轻机枪AEL30", "高射机枪XA325", "轻机枪N28", "智能机枪MG20", "加特林CM120" };
	public static int[] gunPriceList = { 0, 24000, 72000, 144000, 300000};
	public static int[] gunPriceList_LockedExtra = { 0, 12000, 36000, 72000, 150000};
	/// <summary>
	/// Shaped [5, 5, 8]: five guns by five levels, with eight price columns per level. Each gun's
	/// prices grow linearly with the level.
	/// </summary>
	public static int[,,] gunUpgradePriceList = { { { 0, 150, 450, 0, 0, 300, 100, 0 }, { 0, 300, 900, 0, 0, 600, 200, 0 }, { 0, 450, 1350, 0, 0, 900, 300, 0 }, { 0, 600, 1800, 0, 0, 1200, 400, 0 }, { 0, 750, 2250, 0, 0, 1500, 500, 0 } }, { { 0, 300, 900, 0, 0, 600, 200, 0 }, { 0, 600, 1800, 0, 0, 1200, 400, 0 }, { 0, 900, 2700, 0, 0, 1800, 600, 0 }, { 0, 1200, 3600, 0, 0, 2400, 800, 0 }, { 0, 1500, 4500, 0, 0, 3000, 1000, 0 } }, { { 0, 900, 2700, 0, 0, 1800, 600, 0 }, { 0, 1800, 5400, 0, 0, 3600, 1200, 0 }, { 0, 2700, 8100, 0, 0, 5400, 1800, 0 }, { 0, 3600, 10800, 0, 0, 7200, 2400, 0 }, { 0, 4500, 13500, 0, 0, 9000, 3000, 0 } }, { { 0, 1800, 5400, 0, 0, 3600, 1200, 0 }, { 0, 3600, 10800, 0, 0, 7200, 2400, 0 }, { 0, 5400, 16200, 0, 0, 10800, 3600, 0 }, { 0, 7200, 21600, 0, 0, 14400, 4800, 0 }, { 0, 9000, 27000, 0, 0, 18000, 6000, 0 } }, { { 0, 3750, 11250, 0, 0, 7500, 2500, 0 }, { 0, 7500, 22500, 0, 0, 15000, 5000, 0 }, { 0, 11250, 33750, 0, 0, 22500, 7500, 0 }, { 0, 15000, 45000, 0, 0, 30000, 10000, 0 }, { 0, 18750, 56250, 0, 0, 37500, 12500, 0 } } };
	public static bool isAddTutorial = true;
	public static bool isAndroidPlatform;
	public static bool isDirectToOver = false;
	public static bool isDirectToOver_Win = true;
	public static bool isHomePressPauseGame = true;
	private static bool isInit = false;
	public static bool isLog = false;
	public static bool isLogWarning = true;
	public static bool isParseData = true;
	public static bool isParseFromFileStream = false;
	public static bool isPropertyGetFromDataStore = true;
	public static bool isResult3stars = true;
	public static bool isSaveData = true;
	public static double[] propsingleprice={4000.0,3600.0,2400.0};
	public static int[,] itemBuyCountList = { { 5, 10, 20 }, { 5, 10, 20 }, { 5, 10, 20 } };
	public static int[,] itemPriceList = { { 40000, 76000, 144000 }, { 36000, 68400, 129600 }, { 24000, 45600, 86400 } };
	public static int[,] itemNumlist = { { 8, 15, 25 }, { 9, 16, 26 }, { 12, 23, 38 } };
	public static int limitedTimeOfferIndex;
	public static int[,] limitedTimeOfferItemCountList = new int[,] { { 45, 50, 75 } };
	public static int[,] limitedTimeOfferItemPriceList_Old = new int[,] { { 180000, 180000, 180000 } };
	public static int[,] limitedTimeOfferItemPriceList = new int[,] { { 108000, 108000, 108000 } };
	public static int[] limitedTimeOfferShowMissionList = new int[] { 4 };
	public static int mainMenuOutMode = 0;
	public static int[] missioncompletetimes = new int[80];
	public static int[] missionBonusList = { 
			100, 200, 300, 400, 500, 600, 700, 800, 900, 1000, 
			800, 850, 900, 950, 1000, 1050, 1100, 1150, 1350, 1500, 
			1300, 1350, 1400, 1450, 1500, 1550, 1600, 1650, 1850, 2000,
			 1800, 1850, 1900, 1950, 2000, 2250, 2100, 2150, 2350, 2500,
			 2300, 2350, 2400, 2450, 2500, 2750, 2600, 2650, 2850, 3000, 
			2800, 2850, 2900, 2950, 3000, 3250, 3100, 3150, 3350, 3500,
			 3300, 3350, 3400, 3500, 3550, 3650, 3650, 3800, 3900, 4000, 
			3800, 3850, 3900, 3950, 4000, 4050, 4100, 4150, 4200, 4250
	 };

	public static bool[] missionNightModeList = new bool[] { 
			false, false, false, false, false, false, false, true, true, 
			false, false, false, false, true, true, false, false, false, false, true, true, 
			false, false, false, false, true, true, false, false, false, false, true, true, 
			false, false, false, false, true, true, false, false, false, false, true, true, 
			false, false, false, false, true, true, false, false, false, false, true, true, 
			false, false, false, false, true, true, false, false, false, false, true, true, 
			false, false, false, false, true, true, false, false, false, false, true };

	public static int nextLevel = 0;
	/// <summary>
	/// Set to null by default, so purchases go straight into GameData.money unless a screen
	/// installs a handler.
	/// </summary>
	public static GameController.OnBuyMoney onBuyMoney = null;
	/// <summary>
	/// A copy of missionIndex taken by completeCurrentMission before it advances. isFinnalMission
	/// reads this copy rather than the advanced index.
	/// </summary>
	private static int currentMission = 0;
	public static int[] rateHintMissionList = new int[] { 2, 11, 17, 25, 35 };
	public static int[] rocketMissionLockList = new int[] { -1, 14, 24, 34, 48 };
	public static string[] rocketNameList = new string[] { "火箭发射器", "火焰投掷器", "特斯拉放电器", "激光发射器", "光波发射器" };
	public static int[] rocketPowerStars = new int[] { 1, 3, 2, 5, 4 };
	public static int[] rocketPriceList = new int[] { 10000, 30000, 60000, 120000, 240000 };
	public static int[] rocketPriceList_LockedExtra = new int[] { 0, 15000, 30000, 60000, 120000 };

	public static int[] RocketUnlockpriccelist = {
		0, 12, 13, 14, 15
	};

	public static int[] rocketRangeStars = new int[] { 3, 2, 4, 1, 5 };
	public static int[,,] rocketUpgradePriceList = new int[,,] { 
			{ { 360, 0, 600, 120, 0, 120, 0, 0 }, { 720, 0, 1200, 240, 0, 240, 0, 0 }, { 1080, 0, 1800, 360, 0, 360, 0, 0 }, { 1440, 0, 2400, 480, 0, 480, 0, 0 }, { 1800, 0, 3000, 600, 0, 600, 0, 0 } },
			 { { 500, 375, 1125, 0, 500, 0, 0, 0 }, 
			{ 1000, 750, 2250, 0, 1000, 0, 0, 0 }, { 1500, 1125, 3375, 0, 1500, 0, 0, 0 }, { 2000, 1500, 4500, 0, 2000, 0, 0, 0 }, { 2500, 1875, 5625, 0, 2500, 0, 0, 0 } }, 
			{ { 1800, 0, 4500, 0, 1800, 0, 0, 900 }, { 2400, 0, 6000, 0, 2400, 0, 0, 1200 }, { 3000, 0, 7500, 0, 3000, 0, 0, 1500 }, { 3600, 0, 9000, 0, 3600, 0, 0, 1800 }, { 4200, 0, 10500, 0, 4200, 0, 0, 2100 } }, 
			{ { 2000, 2000, 5000, 1000, 0, 0, 0, 0 }, { 4000, 4000, 10000, 2000, 0, 0, 0, 0 }, { 6000, 6000, 15000, 3000, 0, 0, 0, 0 }, { 8000, 8000, 20000, 4000, 0, 0, 0, 0 }, { 10000, 10000, 25000, 5000, 0, 0, 0, 0 } },
			 { { 4000, 0, 9000, 4000, 0, 0, 0, 3000 }, { 8000, 0, 18000, 8000, 0, 0, 0, 6000 }, { 12000, 0, 27000, 12000, 0, 0, 0, 9000 }, { 16000, 0, 36000, 16000, 0, 0, 0, 12000 }, { 20000, 0, 45000, 20000, 0, 0, 0, 15000 } } };


	public static bool willAutoShowLimitedTimeOffer = false;
	public static bool willAutoShowRateDialog = false;
	#endregion
	
	#region Functions
	/// <summary>
	/// Only adds to the counters and does not save. GoldGift and CrazyGift call
	/// GameData.saveAllData after it.
	/// </summary>
	public static void AddItems(int _hp_num, int _mine_num, int _grenade_num)
	{
	    GameData.healthBags += _hp_num;
	    GameData.landmines += _mine_num;
	    GameData.handGrenades += _grenade_num;
	}
	
	/// <summary>
	/// Marks item 4 of each equipment list as bought and equipped, adds money and consumables, and
	/// then saves.
	/// </summary>
	public static void GoldGift()
	{
		GameData.boughtCarList[4] = true;
		GameData.boughtGunList[4] = true;
		GameData.boughtRocketList[4] = true;
		
		GameData.currentCarType = 4;
		GameData.currentGunType = 4;
		GameData.currentRocketType = 4;
		GameData.money += 300000;
		
		AddItems(10,10,10);
		GameData.saveAllData();

		 PlayerPrefs.SetInt("GoldBag",1 );
		 if (PlayerPrefs.GetInt("GoldBag", 0) == 1)
		 {
			 GameData.B_gold = false;
		 }
		 else
		 {
			 GameData.B_gold = true; 
		 }
		
		// The switchers are refreshed only when all three instances exist. Outside a scene that
		// holds them, the purchase only changes saved data.
		if(P_CarSwitcher.Instance!=null && P_WeaponSwitcher.Instance!=null && P_WeaponSwitcher.RocketInstance!=null)
		{
			P_CarSwitcher.Instance.SwitchToSpecCar(GameData.currentCarType);
			P_WeaponSwitcher.Instance.SwtichToSpeci(GameData.currentGunType);
			P_WeaponSwitcher.RocketInstance.SwtichToSpeci(GameData.currentGunType);
		}

	}
	public static void CrazyGift()
	{
		GameData.money += 200000;
		AddItems(10, 10, 10);
		GameData.saveAllData();
	}
	/// <summary>
	/// Sets columns 0 to 2 of every car row to MAX_LV_ITEM and saves. It then writes the UPCAR flag
	/// and refreshes the store button, so UIStore.instance must be non-null when this runs.
	/// </summary>
	public static void UpgradeAllCarMaxLevel()
	{
		for(int j = 0;j<carLevelList.GetLength(0);j++)
		{
			carLevelList[j,0] = MAX_LV_ITEM;
			carLevelList[j,1] = MAX_LV_ITEM;
			carLevelList[j,2] = MAX_LV_ITEM;
		}
		GameData.saveAllData();
		
		 PlayerPrefs.SetInt("UPCAR",1 );

	     UIStore.instance.updatePropBtn();

       Umeng.GA.Pay(GameData.UpgradeCarPropCash, Umeng.GA.PaySource.Android, GameData.UpgradeCarProp, 1, GameData.UpgradeCarPropCash);

	}
	/// <summary>
	/// The gun and rocket passes each call saveAllData, so data is written twice before the
	/// UPWEAPON flag is set. Like the car upgrade, this needs a live UIStore.instance.
	/// </summary>
	public static void UpgradeAllWeaponMaxLv()
	{
		UpgradeAllGunMaxLv();
		UpgradeAllRocketMaxLv();
		
		//武器满级的下一步
		 PlayerPrefs.SetInt("UPWEAPON",1 );

	     UIStore.instance.updatePropBtn();

       Umeng.GA.Pay(GameData.UpgradeWeaponPropCash, Umeng.GA.PaySource.Android, GameData.UpgradeWeaponProp, 1, GameData.UpgradeWeaponPropCash);
	}
	
	
	public static void UpgradeAllRocketMaxAmounts()//火箭弹药无限
	{
		PlayerPrefs.SetInt("RocketAmount",1);
		
		for(int k = 0;k<6;k++)
		{
			rocketLevelList[k,0] = MAX_LV_ITEM;
			
		}
		// Set after the level rows are raised, just before the save.
		isinitrocket = true;
		GameData.saveAllData();
		
		 PlayerPrefs.SetInt("BULLETENDLESS",1 );
        UIStore.instance.updatePropBtn();

         Umeng.GA.Pay(GameData.UpgradeEndlessbulletrPropCash, Umeng.GA.PaySource.Android, GameData.UpgradeEndlessbulletrProp, 1, GameData.UpgradeEndlessbulletrPropCash);
	}
	
	
	/// <summary>
	/// Walks both dimensions of the array, so every property of every gun reaches MAX_LV_ITEM,
	/// whatever the array's size.
	/// </summary>
	public static void UpgradeAllGunMaxLv()
	{
		for(int j = 0;j<gunLevelList.GetLength(0);j++)
		
		{
			for(int k = 0;k<gunLevelList.GetLength(1);k++)
			{
			    gunLevelList[j, k] = MAX_LV_ITEM;
			}
		}
		GameData.saveAllData();
	}
	
	
	public static void UpgradeAllRocketMaxLv()
	{
		

		for(int j = 0;j<rocketLevelList.GetLength(0);j++)
		{
			for(int k = 0;k<rocketLevelList.GetLength(1);k++)
			{
				rocketLevelList[j, k] = MAX_LV_ITEM;
				
			}
		}
		
		GameData.saveAllData();
	}
	
	/// <summary>
	/// When Platform.callBilling returns false, the coins are credited at once through
	/// onSuccessBuyMoney. When it returns true, nothing is credited here.
	/// </summary>
	public static void buyMoney(int index)
	{
		if(!Platform.callBilling(index))
		{
			onSuccessBuyMoney(index);
		}
	}
	
	/// <summary>
	/// Clears the flag first, so it stays false unless this mission is a rate-hint mission. Marking
	/// the entry in hasMissionRateList means each hint fires at most once.
	/// </summary>
	public static void checkShoShowRateDialog(int mission)
	{
		willAutoShowRateDialog = false;
		for(int i=0; i<rateHintMissionList.Length; i++)
		{
			if(rateHintMissionList[i] == mission && GameData.hasMissionRateList[i]==false)
			{
				GameData.hasMissionRateList[i] = true;
				willAutoShowRateDialog = true;
				break;
			}
		}
	}

    /// <summary>
    /// Only the first matching, not-yet-shown offer triggers. It records its index, starts the
    /// platform timer and clears the bought flags, so items from an earlier offer do not carry
    /// over. Unlike the rate check, it never resets willAutoShowLimitedTimeOffer to false.
    /// </summary>
    public static void checkShowLimitedTimeOffer(int mission)
    {
       for (int i = 0; i < limitedTimeOfferShowMissionList.Length; i++)
        {
            if (limitedTimeOfferShowMissionList[i] == mission && GameData.hasLimitedTimeOfferShowedList[i] == false)
            {
                willAutoShowLimitedTimeOffer = true;
                GameData.hasLimitedTimeOfferShowedList[i] = true;
                limitedTimeOfferIndex = i;
                Platform.startTimeLimitedOffer();
                for (int j = 0; j < GameData.currentLimitedTimeOfferBoughtList.Length; j++)
                {
                    GameData.currentLimitedTimeOfferBoughtList[j] = false;
                }
                break;
            }
        }
    }
	
	/// <summary>
	/// Must be called while missionIndex still points at the mission just played. For example,
	/// finishing mission 5 with 5 missions unlocked raises unlockedMission to 6 and runs the three
	/// checks with 6.
	/// </summary>
	public static void completeCurrentMission(int starCount)
	{
            currentMission = missionIndex;
            endGameUnlockHint = string.Empty;
            // Only finishing the frontier mission unlocks a new one. Replaying an earlier mission
            // just updates its stars.
            if (GameData.unlockedMission == missionIndex)
            {
                Platform.flurryEvent_onUnlockMission(GameData.unlockedMission, (int)GameQuality.qualityLevel);
                GameData.unlockedMission++;
                checkShowLimitedTimeOffer(GameData.unlockedMission);
                checkShoShowRateDialog(GameData.unlockedMission);
                updateEndGameUnlockHint(GameData.unlockedMission);
            }
            // Keeps the best result, so a weaker replay never lowers a mission's star count.
            if (GameData.missionStarList[missionIndex] < starCount)
            {
                GameData.missionStarList[missionIndex] = starCount;
            }
            // Moves play on to the following mission. The copy in currentMission still holds the
            // finished index.
            if (missionIndex < 80)
            {
                missionIndex++;
            }
	}
	
	public static int getCareerLevel()
	{
		return missionIndex;
	}
	
	public static CarProperty getCarPorperty(int carIndex)
	{
		int[] currentLettleLevelList = MathHelper.get2DArrayLine<int>(carLevelList,carIndex);
		return PropertyData.getAllCarProperty(carIndex,currentLettleLevelList);
	}
	
	public static int getChapterIndex()
	{
		return missionIndex / CHAPTER_MISSION_AMOUNTS;
	}
	
	public static CarProperty getCurrentCarProperty()
	{
		int[] currentLettleLevelList = MathHelper.get2DArrayLine<int>(carLevelList,carType);
		return PropertyData.getAllCarProperty(carType,currentLettleLevelList);
	}
	
	public static WeaponProperty getCurrentGunProperty()
	{
		int[] currentLettleLevelList = MathHelper.get2DArrayLine<int>(gunLevelList,gunType);
		return PropertyData.getAllGunProperty(gunType,currentLettleLevelList);
	}
		
	public static WeaponProperty getCurrentRocketProperty()
	{
		int[] currentLettleLevelList = MathHelper.get2DArrayLine<int>(rocketLevelList,rocketType);
		return PropertyData.getAllRocketProperty(rocketType,currentLettleLevelList);
	}
	
	/// <summary>
	/// Counts the gunner missions from 0 up to missionIndex and returns that count minus one, which
	/// is this mission's position among gunner missions. For example, missionIndex 2 sees types 0,
	/// 4 and 1, counts 2 gunner missions and returns 1.
	/// </summary>
	public static int getGunnerLevelIndex()//关卡的位置
	{
			int gunnerCount = 0;
			for(int i=0; i<=missionIndex; i++)
			{
				if(chapterMissionData[i] < 4)
				{
					gunnerCount++;
				}
			}
			return gunnerCount-1;
	}
	
	public static WeaponProperty getGunProperty(int gunIndex)
	{
		int[] currentLettleLevelList = MathHelper.get2DArrayLine<int>(gunLevelList,gunIndex);
		return PropertyData.getAllGunProperty(gunIndex,currentLettleLevelList);
	}
	
	/// <summary>
	/// The highway counterpart of getGunnerLevelIndex. With missionIndex 2, only type 4 counts, so
	/// it returns 0. It returns -1 when no highway mission has been reached yet.
	/// </summary>
	public static int getHighwayLevelIndex() //关卡的位置
	{
			int highwayCount = 0;
			for(int i=0; i<=missionIndex; i++)
			{
				if(chapterMissionData[i] >= 4)
				{
					highwayCount++;
				}
			}
			return highwayCount-1;
		
	}
	
	public static int getMissionStar(int _missionIndex)
	{
            return GameData.missionStarList[_missionIndex];           
	}
	
	public static WeaponProperty getRocketProperty( GreatWeaponType type)
	{
		int[] currentLettleLevelList = MathHelper.get2DArrayLine<int>(rocketLevelList,(int)type);
		return PropertyData.getAllRocketProperty((int)type,currentLettleLevelList);
	}
	
	public static WeaponProperty getRocketProperty(int rocketIndex)
	{
		int[] currentLettleLevelList = MathHelper.get2DArrayLine<int>(rocketLevelList,rocketIndex);
		return PropertyData.getAllRocketProperty(rocketIndex,currentLettleLevelList);
	}
	
	/// <summary>
	/// Grows linearly with the number of earlier saves. A count of 0 costs 10000, 1 costs 15000 and
	/// 2 costs 20000.
	/// </summary>
	public static int getSaveMePrice(int hasSaveMeCount)
	{
		return 0x2710 + (hasSaveMeCount * 0x1388);
	}
	
	public static int getUnlockedMission()
	{
		return GameData.unlockedMission;
	}
	
	public static bool hasCurrentMissionFreeLottery()
	{
		return GameData.hasMissionFreeLotteryList[missionIndex];
	}
	


	public static int[] GunUnlockpricelist = {
		0, 12, 13, 14, 15
	};

	/// <summary>
	/// Guarded by isInit, so repeat calls do nothing. GameData.init must run before the offer loop
	/// below, because the loop reads unlockedMission and hasLimitedTimeOfferShowedList.
	/// </summary>
	public static void init()
	{
		if(isInit == false)
		{
			isInit = true;
			
			Platform.init();
			isAndroidPlatform = (Application.platform == RuntimePlatform.Android);
			GameData.init();
			Platform.createBilling();
			// Picks the first offer whose mission has already been reached but whose offer has not
			// been shown. limitedTimeOfferIndex keeps its earlier value when no offer qualifies.
			for(int i=0;i<limitedTimeOfferShowMissionList.Length;i++)
			{
				if(limitedTimeOfferShowMissionList[i] <= GameData.unlockedMission && GameData.hasLimitedTimeOfferShowedList[i] == false)
				{
					limitedTimeOfferIndex = i;
					break;
				}
			}
		
	        Umeng.Analytics.StartWithAppKeyAndChannelId("UMENG_APP_KEY", "draralix");
			//游戏开头的主页面
	        Umeng.GA.StartLevel("1-mainMenu");

	        //soho第三方登录
	        CytarenSdk.Instance.Login();
		}
	}
	
	public static bool isEndlessModeUnlocked()
	{
		return GameData.unlockedMission >= GameData.UNLOCK_ENDLESS_LV;
	}
	
	/// <summary>
	/// Returns true when some item not yet bought has a lock value plus one equal to the unlock
	/// count. For example, gun lock 10 with gun 1 unbought matches a count of 11. missionLockList
	/// must be at least as long as boughtList.
	/// </summary>
	private static bool isEquipmentUnlocked(bool[] boughtList, int[] missionLockList, int currentUnlockMission)
	{
		for(int i=0; i<boughtList.Length; i++)
		{
			if (boughtList[i] == false && missionLockList[i] + 1 == currentUnlockMission)
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Uses the copy of the finished mission's index, so it is true right after completing mission
	/// 79.
	/// </summary>
	public static bool isFinnalMission()
	{
		return currentMission >= 79; //总关卡数
	}
	
	public static bool isHandLandItemUnlocked()
	{
		return GameData.unlockedMission >= 4;
	}
	
	public static bool isMissionGunner(int mission)
	{
		return chapterMissionData[mission]<4;
	}
	
	public static bool isRocketCarportUnlocked()
	{
		return GameData.unlockedMission >= 0;//车位的解锁
	}
	

	public static bool isRocketUnLock()
    {
        return GameData.unlockedMission >= 0;//火箭的解锁
    }
	
	/// <summary>
	/// Sets nextLevel and then asks UISwitcher to load SCENE_MENU. Because isRocketCarportUnlocked
	/// is true for any non-negative unlockedMission, nextLevel stays at SCENE_LOADING in practice.
	/// </summary>
	public static void loadCarportScene()
	{
		nextLevel = SCENE_LOADING;
		if(!isRocketCarportUnlocked())
		{
			nextLevel = SCENE_CARPORT;
		}
		
		UISwitcher.instance.loadScene(SCENE_MENU);
	}
	
	/// <summary>
	/// Loads whatever the last load call stored in nextLevel. It should be called only after one of
	/// those calls has set it.
	/// </summary>
	public static void loadingSceneToNextScene()
	{
		Application.LoadLevel(nextLevel);
	}
	
	public static void loadMenuScene()
	{
		nextLevel = SCENE_CARPORT;
		UISwitcher.instance.loadScene(SCENE_MENU);
	}
	
	/// <summary>
	/// Chooses nextLevel from the scene now running and from gameMode, and then always hands
	/// SCENE_MENU to UISwitcher. The carport branch comes first, so leaving the carport goes to the
	/// loading scene whatever the game mode.
	/// </summary>
	public static void loadNextScene()
	{
		
		int sceneIndex = Application.loadedLevel;
		if(sceneIndex == SCENE_CARPORT && isRocketCarportUnlocked())
		{
			nextLevel = SCENE_LOADING;
		}
        else if (gameMode == GameMode.FAMILY)
        {
            // Follows the fixed mission table. For example, type 1 gives G_SceneIndex 1 and scene
            // 5, while type 7 gives H_SceneIndex 3 and the highway scene.
            int levelType = chapterMissionData[missionIndex];
            if (levelType >= H_SCENE_AMOUNTS)
            {
                H_SceneIndex = levelType - H_SCENE_AMOUNTS;
                nextLevel = SCENE_HIGH_WAY;
            }
            else
            {
                G_SceneIndex = levelType;
                nextLevel = SCENE_GUNNER_START + G_SceneIndex;
            }
        }
		else if(gameMode == GameMode.ENDLESS_G_H)//随机但是不固定
		{
			// Alternates between the two kinds. From any gunner scene (index 4 or more) it goes to
			// a random highway variant, and from anywhere else to a random gunner scene. The upper
			// bound of the integer Random.Range is exclusive, so the picks are 0 to 3.
			if(sceneIndex >= SCENE_GUNNER_START)
			{
				H_SceneIndex = UnityEngine.Random.Range(0,H_SCENE_AMOUNTS);
				nextLevel = SCENE_HIGH_WAY;
			}
			else
			{
				G_SceneIndex = UnityEngine.Random.Range(0,G_SCENE_AMOUNTS);
				nextLevel = SCENE_GUNNER_START + G_SceneIndex;
			}
		}
		else if(gameMode == GameMode.ENDLESS_G)
		{
			G_SceneIndex = UnityEngine.Random.Range(0,G_SCENE_AMOUNTS);
			nextLevel = SCENE_GUNNER_START + G_SceneIndex;
		}
		else if(gameMode == GameMode.ENDLESS_H)
		{
			H_SceneIndex = UnityEngine.Random.Range(0,H_SCENE_AMOUNTS);
			nextLevel = SCENE_HIGH_WAY;
		}
		
		UISwitcher.instance.loadScene(SCENE_MENU);
	}
	
	/// <summary>
	/// COINS_ADD and MONEY_SPEND are indexed by the same purchase index. The payment is reported to
	/// Umeng whether or not a delegate took the coins.
	/// </summary>
	public static void onSuccessBuyMoney(int index)
	{
		int money_count = Platform.COINS_ADD[index];
		if(onBuyMoney != null)
		{
			onBuyMoney(money_count);
		}
		else
		{
			GameData.money += money_count;
			GameData.saveAllData();
		}
		Umeng.GA.Pay((double)Platform.MONEY_SPEND[index], Umeng.GA.PaySource.Android, (double)money_count);
	}
	
	public static void setCareerLevel(int index)
	{
		 
		missionIndex = index;
	}
	
	/// <summary>
	/// Checks in a fixed priority: guns, then rockets, then cars, then a chapter boundary. Only the
	/// first match sets the hint. With no match the hint keeps its previous value, which
	/// completeCurrentMission clears to empty first.
	/// </summary>
	public static void updateEndGameUnlockHint(int currentUnlockMission)
    {
		if (isEquipmentUnlocked(GameData.boughtGunList, gunMissionLockList, currentUnlockMission))
        {
            endGameUnlockHint = GameTextDes.Instance.endGameUnlockHint_Gun;
        }
        else if (isEquipmentUnlocked(GameData.boughtRocketList, rocketMissionLockList, currentUnlockMission))
        {
            endGameUnlockHint = GameTextDes.Instance.endGameUnlockHint_Rocket;
        }
		else if (isEquipmentUnlocked(GameData.boughtCarList, carMissionLockList, currentUnlockMission))
        {
            endGameUnlockHint =GameTextDes.Instance.endGameUnlockHint_Car;
        }   
        else if(currentUnlockMission % CHAPTER_MISSION_AMOUNTS == 0)
        {
            int level = currentUnlockMission/CHAPTER_MISSION_AMOUNTS;
            endGameUnlockHint = GameTextDes.Instance.text_aa + level + GameTextDes.Instance.text_bb;
        }
    }
	
	public static void useCurrentMissionFreeLottery()
	{
		GameData.hasMissionFreeLotteryList[missionIndex] = true;
	}
	#endregion
	#region Properties
	/// <summary>
	/// These properties read from GameData and pass writes to it, so this class keeps no copy of
	/// the levels or of the current car, gun and rocket choices.
	/// </summary>
	public static int[,] carLevelList
	{
		get
		{
			return GameData.carLevelList;
		}
	}
	
	public static int carType
	{
		get
		{
			return GameData.currentCarType;
		}
		set
		{
			GameData.currentCarType = value;
		}
	}
	
	public static int[,] gunLevelList
	{
		get
		{
			return GameData.gunLevelList;
		}
	}
	
	public static int gunType
	{
		get
		{
			return GameData.currentGunType;
		}
		set
		{
			GameData.currentGunType = value;
		}
	}
	
	/// <summary>
	/// Private alias for GameData.currentMission. The mission flow methods above read and advance
	/// it, and setCareerLevel writes it from outside.
	/// </summary>
	private static int missionIndex
	{
		get
		{
			return GameData.currentMission;
		}
		set
		{
			GameData.currentMission = value;
		}
	}
	
	public static int[,] rocketLevelList
	{
		get
		{
			return GameData.rocketLevelList;
		}
	}
	
	public static int rocketType
	{
		get
		{
			return GameData.currentRocketType;
		}
		set
		{
			GameData.currentRocketType = value;
		}
	}

	public static string[,] payhaoxin = { 
        { "6","600","一小叠现金","获得游戏币60000" }, 
        { "7","800","一叠现金","获得游戏币100000" }, 
        { "8","1000","一小堆现金","获得游戏币150000" }, 
        { "9","1200","一堆现金","获得游戏币250000" }, 
        { "10","1500","一大堆现金","获得游戏币350000" }, 
        { "11","2000","堆积如山现金","获得游戏币500000" }, 
        { "5","1000","一键升级车辆","所有车辆升级到满级" },
        { "4","1000","一键升级武器","所有武器升级到满级" }, 
        { " "," "," "," "},
        { "2","1000","劲爆大礼包","立即获得200000现金并获得额外道具" },
        { "3","2000","黄金大礼包","立即获得300000现金并解锁最强武器和车辆"},
        { "1","1000","复活大礼包","立即复活并获取额外道具"},
        { "6","600","医疗包道具 X8","恢复生命血量"},
        { "7","800","医疗包道具 X15","恢复生命血量"},
        { "8","1000","医疗包道具 X25","恢复生命血量"},
        { "6","600","手雷道具 X9","获取手雷道具"},
        { "7","800","手雷道具 X16","获取手雷道具"},
        { "8","1000","手雷道具 X26","获取手雷道具"},
        { "6","600","地雷道具 X12","获取地雷道具"},
        { "7","800","地雷道具 X23","获取地雷道具"},
        { "8","1000","地雷道具 X38","获取地雷道具"},
        { "6","600","10发加速氮气","移除车辆僵尸并加速"},//加速
        { "8","1000","10发重型武器子弹","获得重型武器弹药"}};
    #endregion
}
