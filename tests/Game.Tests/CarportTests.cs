/*
 * Drives the carport through GameRun. Each test builds a save, plays a list of commands (waits in
 * seconds, clicks on named buttons, touches, key presses and "screen" dumps) and searches the
 * transcript for panel names with their labels, button lists and scene loads. Most runs start with
 * ToCarport, so a test's own commands begin on the carport. Restart checks call Play twice on the
 * same save, so the second transcript shows what the first run stored. The last test skips the
 * commands and calls GameController directly on edited GameData tables.
 */
using System.IO;
using System.Linq;
using Xunit;

public class CarportTests
{
	/// <summary>
	/// Waits out the start, clicks btcancel, opens story mode and picks chapter one's mission0,
	/// then waits 4 seconds so the carport is showing. A new save needs btClaim here instead, so
	/// the first test spells its own path out.
	/// </summary>
	static readonly string[] ToCarport = { "seconds 3", "click btcancel", "click btStoryMode", "seconds 2", "click chapterOne1/mission0", "seconds 4" };

	// A save with every tutorial done and the given int keys (GameData's names), as PlayerPrefs keeps it.
	static string Save(params object[] keyValues)
	{
		// Keys come as alternating name and value after the tutorial keys, e.g. Save("money", 100)
		// adds money 100.
		return GameRun.Save(GameRun.TutorialsDone().Concat(keyValues).ToArray());
	}

	static string Play(string save, params string[] commands)
	{
		// Commands follow the ToCarport prefix, so the first one acts on the carport.
		return GameRun.Play(save, ToCarport.Concat(commands).ToArray());
	}

	[Fact]
	public void NewSaveTutorialBuysTheFirstRocketKeptAfterARestartAndPlayStartsTheGunnerMission()
	{
		string save = GameRun.NewSave();
		// The touch at 400, 240 comes before the rocket upgrade screen is opened and bought from.
		string first = GameRun.Play(save, "seconds 3", "click btClaim", "seconds 2", "click btStoryMode", "seconds 2", "click chapterOne1/mission0", "seconds 4",
			"screen", "touch 400 240", "seconds 2", "click btUpgradeRocket", "seconds 2", "screen", "click btBuy", "seconds 2", "click btBack", "seconds 2", "screen");
		Assert.Contains("[P_UICarport]\n  labels: \"1\"", first);
		// 13000 is the money shown on the rocket screen and 10000 the rocket's price, so buying it
		// should leave 3000.
		Assert.Contains("[UIHead]\n  labels: \"13000\"", GameRun.After(first, "click btUpgradeRocket"));
		Assert.Contains("\"火箭发射器\" \"10000\"", GameRun.After(first, "click btUpgradeRocket"));
		// The second run starts again from the same save, so seeing 3000 there proves the purchase
		// was kept, and btPlay then loads the gunner scene 4.
		string second = GameRun.Play(save, "seconds 3", "click btStoryMode", "seconds 2", "click chapterOne1/mission0", "seconds 4", "screen",
			"click btPlay", "seconds 6", "screen");
		string shown = GameRun.After(second, "seconds 4");
		Assert.Contains("[UIHead]\n  labels: \"3000\"", shown);
		Assert.Contains("[P_UICarport]\n  buttons: btPlay,", shown);
		Assert.Contains("scene 4 (4_gunner1)", GameRun.After(second, "click btPlay"));
	}

	[Fact]
	public void BoughtCarsAndGunAndAnUpgradeKeepTheirStateAndTheMoneyLeftAfterARestart()
	{
		// Worked money: 300000 − 800 for the car upgrade − 192000 for the unlock leaves 107200.
		// The car buy and the gun buy must together cost 64000 to leave the 43200 checked after
		// the run.
		string save = Save("money", 300000, "unlocked_mission", 20);
		string first = Play(save, "click btUpgradeCar", "seconds 2", "click item0/btUpgrade", "seconds 1", "screen", "click btOk", "seconds 1",
			"click btNext", "seconds 1.2", "click btBuy", "seconds 1", "click btOk", "seconds 2",
			"click btNext", "seconds 1.2", "click btUnlock", "seconds 1", "screen", "click btUnlock_Buy", "seconds 2", "click btBack", "seconds 2",
			"click btUpgradeGun", "seconds 2", "click btNext", "seconds 1.2", "click btBuy", "seconds 1", "click btOk", "seconds 2", "click btBack", "seconds 2", "screen");
		Assert.Contains("需要花费800金币", first);
		// The unlock costs 192000, 1.5 times the 128000 shown as the original price, and
		// btUnlock_Buy pays it.
		Assert.Contains("花费192000金币立即获得( 原价: 128000)", first);
		Assert.Contains("[UIHead]\n  labels: \"43200\"", GameRun.After(first, "screen"));
		// The restart reads the stored money, steps back twice with btLast to the first car, and
		// opens its next upgrade. It now costs 1600 instead of 800, so the first upgrade was kept.
		// The upgrade is cancelled, and the gun screen shows what the first run bought.
		string second = Play(save, "screen", "click btUpgradeCar", "seconds 2", "screen", "click btLast", "seconds 1.2", "click btLast", "seconds 1.2",
			"click item0/btUpgrade", "seconds 1", "screen", "click btCancel", "seconds 1", "click btBack", "seconds 2", "click btUpgradeGun", "seconds 2", "screen");
		Assert.Contains("[UIHead]\n  labels: \"43200\"", second);
		Assert.Contains("\"耐久\" \"重量\" \"警报器\" \"氮气容量\" \"复仇战车\"", second);
		Assert.Contains("需要花费1600金币", second);
		Assert.Contains("\"弹匣容量\" \"威力\" \"射速\" \"精准度\" \"高射机枪XA325\"", GameRun.After(second, "screen"));
	}

	[Fact]
	public void TooLittleMoneyForAnUpgradeABuyOrAnUnlockOpensTheStoreAndSpendsNothing()
	{
		// Money 100 is below every price on the way, so each of the three tries should open
		// UIStore, and Escape closes it before the next try.
		string save = Save("money", 100, "unlocked_mission", 20);
		string run = Play(save, "click btUpgradeCar", "seconds 2", "click item0/btUpgrade", "seconds 1", "click btOk", "seconds 2", "screen", "key Escape", "seconds 1",
			"click btNext", "seconds 1.2", "click btBuy", "seconds 1", "click btOk", "seconds 2", "screen", "key Escape", "seconds 1",
			"click btNext", "seconds 1.2", "click btUnlock", "seconds 1", "click btUnlock_Buy", "seconds 2", "screen", "key Escape", "seconds 1", "screen");
		// Splitting on the tag gives one more piece than there are matches, so three store
		// openings give four pieces.
		Assert.Equal(3, run.Split("[UIStore]").Length - 1);
		// The refused buy was for a car priced 40000.
		Assert.Contains("\"暴力战车\" \"40000\"", GameRun.After(run, "click btBuy"));
		string last = GameRun.After(run, "key Escape");
		Assert.Contains("[UIHead]\n  labels: \"100\"", last);
		// After the failed unlock the third car still offers btUnlock, no unlock dialog is left
		// open and the money is still 100.
		Assert.Contains("\"复仇战车\" \"威力\" \"耐久\"\n  buttons: btLast, btNext, btUnlock", last);
		Assert.DoesNotContain("[P_UIUnlockBuyDialog]", last);
	}

	[Fact]
	public void PlayLoadsTheSceneOfTheChosenMission()
	{
		// unlocked_mission 1 makes chapterOne1/mission1 playable. Its scene is the highway scene
		// 3, unlike mission0's gunner scene.
		string save = Save("money", 0, "unlocked_mission", 1);
		string run = GameRun.Play(save, "seconds 3", "click btcancel", "click btStoryMode", "seconds 2", "click chapterOne1/mission1", "seconds 4",
			"click btPlay", "seconds 6", "screen");
		Assert.Contains("scene 3 (3_highway)", GameRun.After(run, "screen"));
	}

	[Fact]
	public void FullAndNitroRowsLaterAndLeavingOnAnUnownedItemChangeNothing()
	{
		// car_level_0_0 at 5 counts as a full first row, so its upgrade button opens no
		// UISureDialog, and the nitro row item3 opens none either.
		string save = Save("money", 100000, "unlocked_mission", 20, "car_level_0_0", 5);
		// btLast from the first car reaches a car not yet owned. btLater closes its unlock dialog,
		// and leaving and coming back shows the first car again with the money unchanged.
		string run = Play(save, "click btUpgradeCar", "seconds 2", "click item0/btUpgrade", "seconds 1", "click item3/btUpgrade", "seconds 1", "screen",
			"click btLast", "seconds 1.2", "screen", "click btUnlock", "seconds 1", "screen", "click btLater", "seconds 1", "screen",
			"click btBack", "seconds 2", "click btUpgradeCar", "seconds 2", "screen");
		Assert.DoesNotContain("[UISureDialog]", run);
		Assert.Contains("\"统治者战车\" \"威力\" \"耐久\"\n  buttons: btLast, btNext, btUnlock", GameRun.After(run, "click btLast"));
		Assert.Contains("[P_UIUnlockBuyDialog]", GameRun.After(run, "click btUnlock"));
		Assert.DoesNotContain("[P_UIUnlockBuyDialog]", GameRun.After(run, "click btLater"));
		string last = GameRun.After(run, "screen");
		Assert.Contains("[UIHead]\n  labels: \"100000\"", last);
		Assert.Contains("\"普通战车\"", last);
	}

	[Fact]
	public void WeaponPropertiesReadEachPropertyFromTheRowOfItsOwnLevelClampedAtTheTop()
	{
		// GameData's level tables are static fields, edited in place after a fresh scene is set up
		// on a new save.
		Fresh.Scene(0, GameRun.NewSave());
		// Zeroing rows 3 and 2 puts every property at its first level. Entry 1 then gets level 2
		// and entry 2 gets level 9, which is past the top of the table and must be read clamped. A
		// test that used one level for all properties would fail.
		for (int k = 0; k < 8; k++) GameData.rocketLevelList[3, k] = GameData.gunLevelList[2, k] = 0;
		GameData.rocketLevelList[3, 1] = 2;
		GameData.rocketLevelList[3, 2] = 9;
		WeaponProperty laser = GameController.getRocketProperty(GreatWeaponType.LASER);
		Assert.Equal(5, laser.amounts);
		Assert.Equal(6f, laser.magazineSize);
		Assert.Equal(65f, laser.damage);
		Assert.Equal(0.5f, laser.damgeRadius);
		Assert.Equal(0.7f, GameController.getGunProperty(2).accuracy);
	}
}
