/*
 * Holds the player's saved progress, inventory and settings as static fields and copies them to
 * and from Unity PlayerPrefs. The static constructor sets the defaults and array sizes. init calls
 * readAllData once, and each read passes the field's current value as the PlayerPrefs default, so
 * a key that is not stored keeps the constructor default. saveAllData writes every field back
 * through a matching save method. The util helpers store arrays as one key per element and
 * booleans as 1 or 0. Both readAllData and saveAllData do nothing unless GameController.isSaveData
 * is true.
 */
using UnityEngine;

public class GameData
{
    private const string BOUGHT_CAR_NAME = "bought_car_";

    private const string BOUGHT_GUN_NAME = "bought_gun_";

    private const string BOUGHT_ROCKET_NAME = "bought_rocket_";

    private const string CAR_LEVEL_NAME = "car_level_";

    private const string CURRENT_CAR_TYPE_NAME = "current_car_type";

    private const string CURRENT_GUN_TYPE_NAME = "current_gun_type";

    private const string CURRENT_LIMITED_TIME_OFFER_BOUGHT_LIST_NAME = "current_limited_time_offer_bought_";

    private const string CURRENT_MISSION = "current_mission";

    private const string CURRENT_ROCKET_TYPE_NAME = "current_rocket_type";

    private const string ENDLESS_G_MAX_WAVES_NAME = "endless_g_max_waves";

    private const string ENDLESS_H_MAX_DISTANCE_NAME = "endless_h_max_distance";

    private const string GUN_LEVEL_NAME = "gun_level_";

    private const string GUNNER_SENSITIVITY_NAME = "gunner_sensitivity";

    private const string HAND_GRENADES_NAME = "hand_grenades";

    private const string HAS_FIRST_ENTER_GAME_NAME = "has_first_enter_game";

    private const string HAS_LIMITED_TIME_OFFER_SHOWED_LIST_NAME = "has_limited_time_offer_showed_";

    private const string HAS_MISSION_FREE_LOTTERY = "has_mission_free_lottery_";

    private const string HAS_MISSION_RATE_LIST_NAME = "has_mission_rate_";

    private const string HAS_PASS_HIGHWAY_TUTORIAL = "has_pass_highway_tutorial";

    private const string HAS_UNLOCK_FINAL_MISSION = "has_unlock_final_mission";

    private const string HEALTH_BAGS_NAME = "health_bags";

    private const string IS_HIGHWAY_BUTTON_CTRL_NAME = "is_highway_button_ctrl";

    private const string IS_MUSIC_ON_NAME = "is_music_on";

    private const string IS_SOUND_ON_NAME = "is_sound_on";

    private const string LANDMINES_NAME = "landmins";

    /// <summary>
    /// Upper bound for gunnerSensitivity. The getNormalize helpers divide by it.
    /// </summary>
    public const int MAX_SENSITIVITY = 100;

    /// <summary>
    /// Upper bound for musicVolum and soundVolum in the normalize helpers, so a stored volume of 50
    /// maps to 0.5.
    /// </summary>
    public const int MAX_VOLUM = 100;

    private const string MISSION_STAR_NAME = "mission_star_";

    private const string MONEY_NAME = "money";

    private const string MUSIC_VOLUM_NAME = "music_volum";

    private const string REMAIN_ROTATE_TABLE_COUNT_NAME = "remain_rotate_table_count";

    private const string ROCKET_LEVEL_NAME = "rocket_level_";

    private const string SOUND_VOLUM_NAME = "sound_volum";

    private const string TUTORIAL_COMPLETE_NAME = "tutorial_complete_";

    private const string UNLOCKED_MISSION_NAME = "unlocked_mission";

    /// <summary>
    /// These strings and the matching Cash doubles below are set only in the static constructor,
    /// and no method here saves them to PlayerPrefs.
    /// </summary>
    public static string UpgradeCarProp;

    public static string UpgradeWeaponProp;

    public static string UpgradeEndlessbulletrProp;

    public static string CrazyBag;

    public static string GoldBag;

    public static string ResurgenceBag;

    public static string UseheathBags;

    public static string UselandminesBags;

    public static string UsehandgrenadeBags;

    public static double UpgradeCarPropCash;

    public static double UpgradeWeaponPropCash;

    public static double UpgradeEndlessbulletrPropCash;

    public static double CrazyBagCash;

    public static double GoldBagCash;

    public static double ResurgenceBagCash;

    /// <summary>
    /// Each bought list has one flag per slot and is sized 5 in the static constructor. Index 0 of
    /// the car and gun lists starts true, so a fresh save owns one car and one gun, while the
    /// rocket list starts all false.
    /// </summary>
    public static bool[] boughtCarList;

    public static bool[] boughtGunList;

    public static bool[] boughtRocketList;

    /// <summary>
    /// Each cell is saved under its own key: car_level_, then the row, an underscore and the
    /// column. The 6 by 3 array therefore uses 18 keys.
    /// </summary>
    public static int[,] carLevelList;

    public static int currentCarType;

    public static int currentGunType;

    public static bool[] currentLimitedTimeOfferBoughtList;

    public static int currentMission;

    public static int currentRocketType;

    public static int endless_G_max_waves;

    public static int endless_H_max_distance;

    public static int[,] gunLevelList;

    public static int gunnerSensitivity;

    public static int handGrenades;

    public static bool hasFirstEnterGame;

    public static bool[] hasLimitedTimeOfferShowedList;

    public static bool[] hasMissionFreeLotteryList;

    public static bool[] hasMissionRateList;

    public static bool hasPassHighwayTutorial;

    public static bool hasUnlockFinalMission;

    public static int healthBags;

    public static bool isHighwayButtonCtrl;

    /// <summary>
    /// Guards init so that readAllData runs through it at most once per run.
    /// </summary>
    private static bool isInit;

    public static bool isMusicOn;

    public static bool isSoundOn;

    public static int landmines;

    /// <summary>
    /// One star count per mission, 80 entries. resetData sets them all to 0.
    /// </summary>
    public static int[] missionStarList;

    public static int money;

    public static int musicVolum;

    public static int remainRotateTableCount;

    public static int[,] rocketLevelList;

    public static int soundVolum;

    public static bool[] tutorialCompleteList;

    public static int unlockedMission;

    public static int UNLOCK_ENDLESS_LV;

    public static string mainMenuLvName;

    public static string SELF_NAME;

    public static string name;

    public static string GUN_RANKING;

    public static int gunranking;

    public static string ROAD_RANKING;

    public static int roadranking;

    public static int upweaponbag;

    public static int upcarbag;

    public static int bulletbag;

    /// <summary>
    /// BInterface through isHaveMoreGame are runtime flags. They are set in the static constructor
    /// and saveAllData does not write them. GameMenuController reads BInterface and isHaveExit when
    /// Escape is pressed on the main menu.
    /// </summary>
    public static bool BInterface;

    public static bool B_gold;

    public static bool GiftExit;

    public static bool isPauseShow;

    public static bool isResume;

    public static bool isPauseExit;

    public static bool isHaveExit;

    public static bool isHaveMoreGame;

    /// <summary>
    /// Runs before GameData is first used, so these values are the defaults that readAllData keeps
    /// for any key not yet stored. The array lengths set here fix how many per-element keys are
    /// read and saved. If an array is lengthened, its new slots keep their defaults until the next
    /// save.
    /// </summary>
    static GameData()
    {
        GameData.UpgradeCarProp = "UP_CAR";
        GameData.UpgradeWeaponProp = "UP_WEAPON";
        GameData.UpgradeEndlessbulletrProp = "ENDLESS_BUTTON_AMOUNT";
        GameData.CrazyBag = "CRAZY_BAG";
        GameData.GoldBag = "GOLD_BAG";
        GameData.ResurgenceBag = "RESURGENCE_BAG";
        GameData.UseheathBags = "USE_HEATHBAGS";
        GameData.UselandminesBags = "USE_LANDMINESBAGS";
        GameData.UsehandgrenadeBags = "USE_HANDGRENADEBAGS";
        GameData.UpgradeCarPropCash = 10.0;
        GameData.UpgradeWeaponPropCash = 10.0;
        GameData.UpgradeEndlessbulletrPropCash = 10.0;
        GameData.CrazyBagCash = 10.0;
        GameData.GoldBagCash = 20.0;
        GameData.ResurgenceBagCash = 10.0;
        // gunLevelList and rocketLevelList are 6 by 8, which is 48 keys each on every save.
        GameData.carLevelList = new int[6, 3];
        GameData.gunLevelList = new int[6, 8];
        GameData.gunnerSensitivity = 50;
        // handGrenades, healthBags and landmines each start at 1 on a fresh save.
        GameData.handGrenades = 1;
        // 80 entries, the same count as missionStarList and the fixed loop over
        // missioncompletetimes.
        GameData.hasMissionFreeLotteryList = new bool[80];
        GameData.healthBags = 1;
        GameData.isHighwayButtonCtrl = true;
        GameData.landmines = 1;
        GameData.missionStarList = new int[80];
        GameData.money = 0;
        GameData.rocketLevelList = new int[6, 8];
        GameData.UNLOCK_ENDLESS_LV = 2;
        GameData.mainMenuLvName = "1-mainMenu";
        GameData.SELF_NAME = "self_name";
        GameData.GUN_RANKING = "gun_ranking";
        GameData.ROAD_RANKING = "road_ranking";
        GameData.upweaponbag = 0;
        GameData.upcarbag = 0;
        GameData.bulletbag = 0;
        GameData.BInterface = false;
        GameData.B_gold = true;
        GameData.GiftExit = false;
        GameData.isPauseShow = false;
        GameData.isResume = false;
        GameData.isPauseExit = false;
        GameData.isHaveExit = true;
        GameData.isHaveMoreGame = false;
        GameData.boughtCarList = new bool[5]
        {
            true,
            false,
            false,
            false,
            false
        };
        GameData.boughtGunList = new bool[5]
        {
            true,
            false,
            false,
            false,
            false
        };
        GameData.boughtRocketList = new bool[5];
        GameData.isMusicOn = true;
        GameData.isSoundOn = true;
        GameData.musicVolum = 50;
        GameData.soundVolum = 50;
        // 45 tutorial flags, stored as tutorial_complete_0 through tutorial_complete_44.
        GameData.tutorialCompleteList = new bool[45];
        GameData.hasLimitedTimeOfferShowedList = new bool[1];
        GameData.currentLimitedTimeOfferBoughtList = new bool[3];
        GameData.remainRotateTableCount = 1;
        GameData.hasMissionRateList = new bool[5];
        // Replaces the true assigned above. B_gold ends false only when the GoldBag key holds 1,
        // and it is true when the key is missing or holds any other value. This PlayerPrefs read
        // happens at type initialization, before init runs.
        GameData.B_gold = (PlayerPrefs.GetInt("GoldBag", 0) != 1);
    }

    public static float getNormalizeGunnerSensitivity()
    {
        // The float cast keeps this from being integer division, which would turn 50 / 100 into 0
        // instead of 0.5. Clamp01 maps values outside 0..100, such as 150 or -10, to 1 or 0.
        return Mathf.Clamp01(GameData.gunnerSensitivity / (float)GameData.MAX_SENSITIVITY);
    }

    public static float getNormalizeMusicVolum()
    {
        // Scales against MAX_VOLUM in the same way, so a stored volume of 25 gives 0.25.
        return Mathf.Clamp01(GameData.musicVolum / (float)GameData.MAX_VOLUM);
    }

    public static float getNormalizeSoundVolum()
    {
        return Mathf.Clamp01(GameData.soundVolum / (float)GameData.MAX_VOLUM);
    }

    /// <summary>
    /// isInit is set before reading, so it stays set even when readAllData returns early because
    /// isSaveData is false. A later init call then does not retry.
    /// </summary>
    public static void init()
    {
        if (!GameData.isInit)
        {
            GameData.isInit = true;
            GameData.readAllData();
        }
    }

    /// <summary>
    /// Like the other scalar reads, a key that is not stored keeps the in-memory value, which is 0
    /// on a fresh run.
    /// </summary>
    private static void read_endless_G_max_waves()
    {
        GameData.endless_G_max_waves = PlayerPrefs.GetInt("endless_g_max_waves", GameData.endless_G_max_waves);
    }

    private static void read_endless_H_max_distance()
    {
        GameData.endless_H_max_distance = PlayerPrefs.GetInt("endless_h_max_distance", GameData.endless_H_max_distance);
    }

    /// <summary>
    /// This method is public and does not check isInit, so calling it directly re-reads every key
    /// over the in-memory values.
    /// </summary>
    public static void readAllData()
    {
        if (GameController.isSaveData)
        {
            GameData.readmissioncompletetimes();
            GameData.readHasFirstEnterGame();
            GameData.readCurrentMission();
            GameData.readMoney();
            GameData.readHealthBags();
            GameData.readHandGrenades();
            GameData.readLandmines();
            // This read goes through GameQuality.qualityLevel, which works out the quality from
            // the screen size the first time it is read.
            GameData.readGunnerSensitivity();
            GameData.readIsHighwayButtonCtrl();
            GameData.readCurrentCarType();
            GameData.readCarLevelList();
            GameData.readCurrentGunType();
            GameData.readGunLevelList();
            GameData.readCurrentRocketType();
            GameData.readRocketLevelList();
            GameData.readUnlockedMission();
            GameData.readMissionStarList();
            GameData.readHasMissionFreeLotteryList();
            GameData.readBoughtCarList();
            GameData.readBoughtGunList();
            GameData.readBoughtRocketList();
            GameData.readIsMusicOn();
            GameData.readIsSoundOn();
            GameData.readMusicVolum();
            GameData.readSoundVolum();
            GameData.readTutorialCompleteList();
            GameData.read_endless_H_max_distance();
            GameData.read_endless_G_max_waves();
            GameData.readHasLimitedTimeOfferShowedList();
            GameData.readCurrentLimitedTimeOfferBoughtList();
            GameData.readRemainRotateTableCount();
            GameData.readHasUnlockFinalMission();
            GameData.readHasPassHighwayTutorial();
            GameData.readHasMissionRateList();
            // Runs after both values are read. With the final-mission flag set, a saved
            // unlockedMission of 69 becomes 70 in memory, and it reaches PlayerPrefs only on the
            // next saveAllData. Any other value, such as 68 or 70, is left unchanged.
            if (GameData.hasUnlockFinalMission && GameData.unlockedMission == 69)
            {
                GameData.unlockedMission = 70;
            }
        }
    }

    private static void readBoughtCarList()
    {
        // Keys are bought_car_0 through bought_car_4, one per slot.
        GameData.util_readBoolArray(GameData.boughtCarList, "bought_car_");
    }

    private static void readBoughtGunList()
    {
        GameData.util_readBoolArray(GameData.boughtGunList, "bought_gun_");
    }

    private static void readBoughtRocketList()
    {
        GameData.util_readBoolArray(GameData.boughtRocketList, "bought_rocket_");
    }

    private static void readCarLevelList()
    {
        // Reads car_level_0_0 through car_level_5_2 back into the array in place.
        GameData.util_read2DIntArray(GameData.carLevelList, "car_level_");
    }

    private static void readCurrentCarType()
    {
        GameData.currentCarType = PlayerPrefs.GetInt("current_car_type", GameData.currentCarType);
    }

    private static void readCurrentGunType()
    {
        GameData.currentGunType = PlayerPrefs.GetInt("current_gun_type", GameData.currentGunType);
    }

    private static void readCurrentLimitedTimeOfferBoughtList()
    {
        GameData.util_readBoolArray(GameData.currentLimitedTimeOfferBoughtList, "current_limited_time_offer_bought_");
    }

    private static void readCurrentMission()
    {
        GameData.currentMission = PlayerPrefs.GetInt("current_mission", GameData.currentMission);
    }

    private static void readCurrentRocketType()
    {
        GameData.currentRocketType = PlayerPrefs.GetInt("current_rocket_type", GameData.currentRocketType);
    }

    private static void readGunLevelList()
    {
        GameData.util_read2DIntArray(GameData.gunLevelList, "gun_level_");
    }

    private static void readGunnerSensitivity()
    {
        // On LOW quality the fallback becomes 1 instead of 50 before the read. This matters only
        // when no gunner_sensitivity key is stored, because a stored value replaces it.
        if (GameQuality.qualityLevel == QualityLevel.LOW)
        {
            GameData.gunnerSensitivity = 1;
        }
        GameData.gunnerSensitivity = PlayerPrefs.GetInt("gunner_sensitivity", GameData.gunnerSensitivity);
    }

    private static void readHandGrenades()
    {
        GameData.handGrenades = PlayerPrefs.GetInt("hand_grenades", GameData.handGrenades);
    }

    private static void readHasFirstEnterGame()
    {
        GameData.hasFirstEnterGame = GameData.util_readBool("has_first_enter_game", GameData.hasFirstEnterGame);
    }

    private static void readHasLimitedTimeOfferShowedList()
    {
        GameData.util_readBoolArray(GameData.hasLimitedTimeOfferShowedList, "has_limited_time_offer_showed_");
    }

    private static void readHasMissionFreeLotteryList()
    {
        GameData.util_readBoolArray(GameData.hasMissionFreeLotteryList, "has_mission_free_lottery_");
    }

    private static void readHasMissionRateList()
    {
        GameData.util_readBoolArray(GameData.hasMissionRateList, "has_mission_rate_");
    }

    private static void readHasPassHighwayTutorial()
    {
        GameData.hasPassHighwayTutorial = GameData.util_readBool("has_pass_highway_tutorial", GameData.hasPassHighwayTutorial);
    }

    private static void readHasUnlockFinalMission()
    {
        GameData.hasUnlockFinalMission = GameData.util_readBool("has_unlock_final_mission", GameData.hasUnlockFinalMission);
    }

    private static void readHealthBags()
    {
        GameData.healthBags = PlayerPrefs.GetInt("health_bags", GameData.healthBags);
    }

    private static void readIsHighwayButtonCtrl()
    {
        GameData.isHighwayButtonCtrl = GameData.util_readBool("is_highway_button_ctrl", GameData.isHighwayButtonCtrl);
    }

    private static void readIsMusicOn()
    {
        GameData.isMusicOn = GameData.util_readBool("is_music_on", GameData.isMusicOn);
    }

    private static void readIsSoundOn()
    {
        GameData.isSoundOn = GameData.util_readBool("is_sound_on", GameData.isSoundOn);
    }

    private static void readLandmines()
    {
        GameData.landmines = PlayerPrefs.GetInt("landmins", GameData.landmines);
    }

    private static void readMissionStarList()
    {
        GameData.util_readIntArray(GameData.missionStarList, "mission_star_");
    }

    private static void readmissioncompletetimes()
    {
        // Fills GameController.missioncompletetimes in place for indices 0 to 79, so that array
        // must already hold at least 80 entries. A missing key reads as 0 rather than keeping the
        // current value.
        for (int i = 0; i < 80; i++)
        {
            GameController.missioncompletetimes[i] = PlayerPrefs.GetInt("missioncompletetimes" + i, 0);
        }
    }

    /// <summary>
    /// A positive coin count from Platform takes priority. Zero or a negative value falls back to
    /// the local "money" key, which saveMoney always keeps up to date.
    /// </summary>
    private static void readMoney()
    {
        // For example, if Platform reports 0 and the money key holds 300, money becomes 300. If
        // Platform reports 120, money is 120 and the local key is not read.
        int platformCoins = Platform.readCoins();
        if (platformCoins > 0)
        {
            GameData.money = platformCoins;
        }
        else
        {
            GameData.money = PlayerPrefs.GetInt("money", GameData.money);
        }
    }

    private static void readMusicVolum()
    {
        GameData.musicVolum = PlayerPrefs.GetInt("music_volum", GameData.musicVolum);
    }

    private static void readRemainRotateTableCount()
    {
        GameData.remainRotateTableCount = PlayerPrefs.GetInt("remain_rotate_table_count", GameData.remainRotateTableCount);
    }

    private static void readRocketLevelList()
    {
        GameData.util_read2DIntArray(GameData.rocketLevelList, "rocket_level_");
    }

    private static void readSoundVolum()
    {
        GameData.soundVolum = PlayerPrefs.GetInt("sound_volum", GameData.soundVolum);
    }

    private static void readTutorialCompleteList()
    {
        GameData.util_readBoolArray(GameData.tutorialCompleteList, "tutorial_complete_");
    }

    private static void readUnlockedMission()
    {
        GameData.unlockedMission = PlayerPrefs.GetInt("unlocked_mission", GameData.unlockedMission);
    }

    /// <summary>
    /// Clears only mission progress and the endless records, and leaves money, items, purchases,
    /// upgrade levels and settings as they are. It then saves everything, so the cleared values
    /// replace the stored ones. It does nothing when isSaveData is false.
    /// </summary>
    public static void resetData()
    {
        if (GameController.isSaveData)
        {
            GameData.unlockedMission = 0;
            for (int i = 0; i < GameData.missionStarList.Length; i++)
            {
                GameData.missionStarList[i] = 0;
            }
            GameData.currentMission = 0;
            GameData.endless_G_max_waves = 0;
            GameData.endless_H_max_distance = 0;
            GameData.saveAllData();
        }
    }

    private static void save_endless_G_max_waves()
    {
        PlayerPrefs.SetInt("endless_g_max_waves", GameData.endless_G_max_waves);
    }

    private static void save_endless_H_max_distance()
    {
        PlayerPrefs.SetInt("endless_h_max_distance", GameData.endless_H_max_distance);
    }

    /// <summary>
    /// Same isSaveData gate as readAllData. PlayerPrefs.Save runs once at the end, so all keys set above are
    /// written together.
    /// </summary>
    public static void saveAllData()
    {
        if (GameController.isSaveData)
        {
            // Each call here pairs with a read in readAllData under the same key. A field written
            // here without a matching read, or read without being written, would not survive a
            // restart.
            GameData.savemissioncompletetimes();
            GameData.saveHasFirstEnterGame();
            GameData.saveCurrentMission();
            GameData.saveMoney();
            GameData.saveHealthBags();
            GameData.saveHandGrenades();
            GameData.saveLandmines();
            GameData.saveGunnerSensitivity();
            GameData.saveIsHighwayButtonCtrl();
            GameData.saveCurrentCarType();
            GameData.saveCarLevelList();
            GameData.saveCurrentGunType();
            GameData.saveGunLevelList();
            GameData.saveCurrentRocketType();
            GameData.saveRocketLevelList();
            GameData.saveUnlockedMission();
            GameData.saveMissionStarList();
            GameData.saveHasMissionFreeLotteryList();
            GameData.saveBoughtCarList();
            GameData.saveBoughtGunList();
            GameData.saveBoughtRocketList();
            GameData.saveIsMusicOn();
            GameData.saveIsSoundOn();
            GameData.saveMusicVolum();
            GameData.saveSoundVolum();
            GameData.saveTutorialCompleteList();
            GameData.save_endless_H_max_distance();
            GameData.save_endless_G_max_waves();
            GameData.saveHasLimitedTimeOfferShowedList();
            GameData.saveCurrentLimitedTimeOfferBoughtList();
            GameData.saveRemainRotateTableCount();
            GameData.saveHasUnlockFinalMission();
            GameData.saveHasPassHighwayTutorial();
            GameData.saveHasMissionRateList();
            PlayerPrefs.Save();
        }
    }

    private static void saveBoughtCarList()
    {
        GameData.util_saveBoolArray(GameData.boughtCarList, "bought_car_");
    }

    private static void saveBoughtGunList()
    {
        GameData.util_saveBoolArray(GameData.boughtGunList, "bought_gun_");
    }

    private static void saveBoughtRocketList()
    {
        GameData.util_saveBoolArray(GameData.boughtRocketList, "bought_rocket_");
    }

    private static void saveCarLevelList()
    {
        GameData.util_save2DIntArray(GameData.carLevelList, "car_level_");
    }

    private static void saveCurrentCarType()
    {
        PlayerPrefs.SetInt("current_car_type", GameData.currentCarType);
    }

    private static void saveCurrentGunType()
    {
        PlayerPrefs.SetInt("current_gun_type", GameData.currentGunType);
    }

    private static void saveCurrentLimitedTimeOfferBoughtList()
    {
        GameData.util_saveBoolArray(GameData.currentLimitedTimeOfferBoughtList, "current_limited_time_offer_bought_");
    }

    private static void saveCurrentMission()
    {
        PlayerPrefs.SetInt("current_mission", GameData.currentMission);
    }

    private static void saveCurrentRocketType()
    {
        PlayerPrefs.SetInt("current_rocket_type", GameData.currentRocketType);
    }

    private static void saveGunLevelList()
    {
        GameData.util_save2DIntArray(GameData.gunLevelList, "gun_level_");
    }

    private static void saveGunnerSensitivity()
    {
        PlayerPrefs.SetInt("gunner_sensitivity", GameData.gunnerSensitivity);
    }

    private static void saveHandGrenades()
    {
        PlayerPrefs.SetInt("hand_grenades", GameData.handGrenades);
    }

    private static void saveHasFirstEnterGame()
    {
        GameData.util_saveBool("has_first_enter_game", GameData.hasFirstEnterGame);
    }

    private static void saveHasLimitedTimeOfferShowedList()
    {
        GameData.util_saveBoolArray(GameData.hasLimitedTimeOfferShowedList, "has_limited_time_offer_showed_");
    }

    private static void saveHasMissionFreeLotteryList()
    {
        GameData.util_saveBoolArray(GameData.hasMissionFreeLotteryList, "has_mission_free_lottery_");
    }

    private static void saveHasMissionRateList()
    {
        GameData.util_saveBoolArray(GameData.hasMissionRateList, "has_mission_rate_");
    }

    private static void saveHasPassHighwayTutorial()
    {
        GameData.util_saveBool("has_pass_highway_tutorial", GameData.hasPassHighwayTutorial);
    }

    private static void saveHasUnlockFinalMission()
    {
        GameData.util_saveBool("has_unlock_final_mission", GameData.hasUnlockFinalMission);
    }

    private static void saveHealthBags()
    {
        PlayerPrefs.SetInt("health_bags", GameData.healthBags);
    }

    private static void saveIsHighwayButtonCtrl()
    {
        GameData.util_saveBool("is_highway_button_ctrl", GameData.isHighwayButtonCtrl);
    }

    private static void saveIsMusicOn()
    {
        GameData.util_saveBool("is_music_on", GameData.isMusicOn);
    }

    private static void saveIsSoundOn()
    {
        GameData.util_saveBool("is_sound_on", GameData.isSoundOn);
    }

    private static void saveLandmines()
    {
        PlayerPrefs.SetInt("landmins", GameData.landmines);
    }

    private static void saveMissionStarList()
    {
        GameData.util_saveIntArray(GameData.missionStarList, "mission_star_");
    }

    private static void savemissioncompletetimes()
    {
        for (int i = 0; i < 80; i++)
        {
            // Writes all 80 entries, zeros included, under missioncompletetimes followed by the
            // index.
            PlayerPrefs.SetInt("missioncompletetimes" + i, GameController.missioncompletetimes[i]);
        }
    }

    /// <summary>
    /// Writes the local key whether or not the platform save succeeds, so a platform balance of 0
    /// read back later does not fall back to an older local value.
    /// </summary>
    private static void saveMoney()
    {
        Platform.saveCoins(GameData.money);
        PlayerPrefs.SetInt("money", GameData.money);
    }

    private static void saveMusicVolum()
    {
        PlayerPrefs.SetInt("music_volum", GameData.musicVolum);
    }

    private static void saveRemainRotateTableCount()
    {
        PlayerPrefs.SetInt("remain_rotate_table_count", GameData.remainRotateTableCount);
    }

    private static void saveRocketLevelList()
    {
        GameData.util_save2DIntArray(GameData.rocketLevelList, "rocket_level_");
    }

    private static void saveSoundVolum()
    {
        PlayerPrefs.SetInt("sound_volum", GameData.soundVolum);
    }

    private static void saveTutorialCompleteList()
    {
        GameData.util_saveBoolArray(GameData.tutorialCompleteList, "tutorial_complete_");
    }

    private static void saveUnlockedMission()
    {
        PlayerPrefs.SetInt("unlocked_mission", GameData.unlockedMission);
    }

    /// <summary>
    /// Walks rows, then columns, and reads key name + row + "_" + column, keeping the current cell
    /// when that key is missing. For a 6 by 8 array the last key is gun_level_5_7. A zero-length
    /// dimension reads nothing.
    /// </summary>
    private static void util_read2DIntArray(int[,] list, string name)
    {
        for (int i = 0; i < list.GetLength(0); i++)
        {
            for (int j = 0; j < list.GetLength(1); j++)
            {
                list[i, j] = PlayerPrefs.GetInt(name + i + "_" + j, list[i, j]);
            }
        }
    }

    private static bool util_readBool(string name, bool defaultValue)
    {
        // A missing key returns the default as 1 or 0. The result is true only for a stored 1, so
        // any other stored integer, such as 2, reads as false.
        return PlayerPrefs.GetInt(name, (!defaultValue) ? 0 : 1) == 1;
    }

    private static void util_readBoolArray(bool[] list, string name)
    {
        // Updates the caller's array in place. The key is name plus index with no separator, as in
        // tutorial_complete_12, and each element's current value serves as its default.
        for (int i = 0; i < list.GetLength(0); i++)
        {
            list[i] = GameData.util_readBool(name + i, list[i]);
        }
    }

    private static void util_readIntArray(int[] list, string name)
    {
        // Same key layout as the bool version. A missing element keeps its current integer, for
        // example a mission star count of 0.
        for (int i = 0; i < list.GetLength(0); i++)
        {
            list[i] = PlayerPrefs.GetInt(name + i, list[i]);
        }
    }

    private static void util_save2DIntArray(int[,] list, string name)
    {
        for (int i = 0; i < list.GetLength(0); i++)
        {
            for (int j = 0; j < list.GetLength(1); j++)
            {
                // Uses the same key layout as util_read2DIntArray, so saved cells are found on the
                // next read.
                PlayerPrefs.SetInt(name + i + "_" + j, list[i, j]);
            }
        }
    }

    private static void util_saveBool(string name, bool v)
    {
        // Stores true as 1 and false as 0, the encoding util_readBool expects.
        PlayerPrefs.SetInt(name, (!v) ? 0 : 1);
    }

    private static void util_saveBoolArray(bool[] list, string name)
    {
        for (int i = 0; i < list.GetLength(0); i++)
        {
            // Each element becomes its own key, so an array of length 5 writes five keys.
            GameData.util_saveBool(name + i, list[i]);
        }
    }

    private static void util_saveIntArray(int[] list, string name)
    {
        for (int i = 0; i < list.GetLength(0); i++)
        {
            // Writes every element, zeros included, so a reset array overwrites older stored
            // values.
            PlayerPrefs.SetInt(name + i, list[i]);
        }
    }
}
