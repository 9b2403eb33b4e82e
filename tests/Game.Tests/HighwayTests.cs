/*
 * Tests the highway missions and endless highway in two ways. Typed tests start the built host
 * through GameRun, walk from the menu to a mission, and check slices of the printed transcript.
 * In-process tests build the scene with Fresh, set GameData and GameController statics themselves,
 * and call handlers directly. Drive is the shared start for in-process tests, and Click and Block
 * advance the host after acting, so effects are visible when a test asserts.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class HighwayTests
{
	// chapterMissionData: 0-3 are gunner maps, 4-7 highway ones; mission 1 (the second) is the first highway mission.
	static string[] ToMission(int mission)
	{
		// The player cancels the opening dialog, opens story mode, picks the mission button
		// chapterOne1/mission plus the index, and presses play. The run ends on the carport
		// screen, so callers press btPlay again to start driving.
		return new[] { "seconds 3", "click btcancel", "seconds 1", "click btStoryMode", "seconds 1", "click chapterOne1/mission" + mission, "seconds 2",
			"click btPlay", "seconds 3" };
	}

	// A save with every tutorial done, the highway tutorial passed and the given int keys (GameData's names).
	static string Save(params object[] keyValues)
	{
		// Keys given here come after the tutorial keys. GameRun.Save writes them into a
		// dictionary, so a repeated key keeps its last value.
		return GameRun.Save(GameRun.TutorialsDone().Concat(new object[] { "has_pass_highway_tutorial", 1 }).Concat(keyValues).ToArray());
	}

	static string Play(string save, int mission, params string[] commands)
	{
		// The commands run in the same process after the menu path, so their timings count from
		// the carport screen.
		return GameRun.Play(save, ToMission(mission).Concat(commands).ToArray());
	}

	[Fact]
	public void MissionFromTheCarportShowsItsTasksDrivesSteersSpeedsUpAndCompletesAtItsDistanceKeptAfterARestart()
	{
		// The money starts at 100000, so the 100200 shown after the restart means the mission's
		// pay reached the save file.
		string save = Save("unlocked_mission", 1, "money", 100000);
		string run = Play(save, 1, "screen", "click btPlay", "frames 30", "screen", "seconds 1", "screen", "hold btRight 0.5", "find H_Car", "click btSpeedUp",
			"seconds 1", "screen", "seconds 30", "screen");
		Assert.Contains("[UIPrepare]\n  labels: \"当前任务\" \"不撞路障\" \"击杀僵尸\" \"5\"", run);
		// the car speeds up from standing: 11 m in the first second, 43 m after two
		Assert.Contains("[H_UIPlaying]\n  labels: \"0\" \"11米\" \"1%\"", GameRun.After(run, "frames 30"));
		// GameRun.After returns everything from the echo to the end of the transcript. That slice
		// also holds the screen after the next "seconds 1", where 43 m appears.
		Assert.Contains("[H_UIPlaying]\n  labels: \"0\" \"43米\" \"4%\" \"1\" \"x1\"\n  buttons: btPause, btLeft, btRight, btSpeedUp, btHealthAdd\n"
			+ "  bars: imgHealthProgress=1.00, imgCollectProgress=0.00", GameRun.After(run, "frames 30"));
		// After "hold btRight" the x must start with a digit from 1 to 9. A negative x would start
		// with "-" and an x under 1 would start with "0".
		Assert.Matches(@"H_Car at \([1-9]", GameRun.After(run, "find H_Car"));
		Assert.Contains("\"145米\" \"15%\" \"+\"", GameRun.After(run, "click btSpeedUp"));
		Assert.Contains("[UIGameComplete]\n  labels: \"任务完成\"", GameRun.After(run, "seconds 30"));
		// This second run reads the save file that the first run wrote on completion.
		string again = GameRun.Play(save, "seconds 3", "click btcancel", "seconds 1", "click btStoryMode", "seconds 1", "screen");
		Assert.Contains("[UIHead]\n  labels: \"100200\"", again);
		Assert.Contains("\"任务  1\" \"任务  2\" \"任务  3\"", again);
	}

	[Fact]
	public void TiltChosenInThePauseSettingsSteersTheCarAndHidesTheButtonsAfterARestartToo()
	{
		string save = Save("unlocked_mission", 1);
		string run = Play(save, 1, "click btPlay", "seconds 1", "click btPause", "seconds 1", "click btOption", "seconds 1", "click btCtrlGravity",
			"click btExit", "seconds 1", "click btResume", "seconds 1", "tilt -0.3", "seconds 0.5", "find H_Car");
		// A tilt of -0.3 should move the car to a negative x of at least 1 in size.
		Assert.Matches(@"H_Car at \(-[1-9]", GameRun.After(run, "find H_Car"));
		// on the prepare screen neither the car nor the road moves, tilted or not
		string again = Play(save, 1, "find H_Section0", "tilt 0.4", "seconds 1", "find H_Car", "find H_Section0", "tilt 0", "click btPlay", "seconds 1",
			"screen", "tilt 0.3", "seconds 0.5", "find H_Car");
		// Cutting at the "tilt 0" echo keeps only the output produced while still on the carport
		// screen.
		string prepare = again.Substring(0, again.IndexOf("> tilt 0\n"));
		Assert.Contains("> find H_Car\n  H_Car at (0.0, 0.0, 0.0)", prepare);
		// Each "find H_Section0" prints three clones. Two finds give six matches, and equal halves
		// show that no road piece moved during the tilted second.
		string[] road = Regex.Matches(prepare, "H_Section0\\(Clone\\) at .*").Select(m => m.Value).ToArray();
		Assert.Equal(6, road.Length);
		Assert.Equal(road.Take(3), road.Skip(3));
		// btLeft and btRight are missing because the tilt choice from the first run was saved.
		Assert.Contains("buttons: btPause, btSpeedUp, btHealthAdd\n", again);
		Assert.Matches(@"H_Car at \([1-9]", GameRun.After(again, "find H_Car"));
	}

	[Fact]
	public void PauseStopsTheRoadResumeGoesOnAndQuitLeavesForTheChapters()
	{
		string run = Play(Save("unlocked_mission", 1), 1, "click btPlay", "seconds 2", "click btPause", "seconds 2", "screen", "click btResume", "seconds 1",
			"screen", "click btPause", "seconds 1", "click btQuit", "seconds 2", "screen");
		Assert.Contains("t=12.2s, paused\n[UIPause]\n  labels: \"暂停\" \"继续\" \"重新开始\" \"退出\"", run);
		Assert.Contains("\"91米\"", GameRun.After(run, "click btResume"));
		Assert.Contains("scene 1 (1-mainMenu)", GameRun.After(run, "click btQuit"));
		Assert.Contains("[UIChapter]", GameRun.After(run, "click btQuit"));
	}

	[Fact]
	public void ACarFlippedByTheZombiesOffersSaveMeThatPaysNothingHereAndThenShowsTheFailedScreen()
	{
		// Mission 3 (a highway one): with no steering the zombies hanging on the right lift the car over.
		string run = Play(Save("unlocked_mission", 3), 3, "click btPlay", "seconds 5", "screen", "seconds 8", "screen", "seconds 3", "screen",
			"click btOk", "seconds 1", "screen", "click btCancel", "seconds 2", "screen");
		Assert.Matches("labels: \"0\" \"1[89]\\d米\" \"15%\" \"1\" \"x1\"\n  buttons: btPause, btLeft, btRight, btSpeedUp, btHealthAdd\n"
			+ "  bars: imgHealthProgress=1.00", GameRun.After(run, "seconds 5"));
		Assert.Matches("\\[H_UIPlaying\\]\n  labels: \"[1-9]\" \"52\\d米\".*\n.*\n  bars: imgHealthProgress=0.00", GameRun.After(run, "seconds 8"));
		Assert.Contains("paused\n[UISureDialogRoad]\n  labels: \"购买复活大礼包，立即复活并获得额外道具？\"", GameRun.After(run, "seconds 3").Replace("s, paused", "paused"));
		Assert.Contains("[UISureDialogRoad]", GameRun.After(run, "click btOk"));
		Assert.Contains("[UIGameFailed]\n  labels: \"任务失败\"", GameRun.After(run, "click btCancel"));
	}

	[Fact]
	public void EndlessHighwayRunsUntilTheCarDiesAndItsDistanceBecomesTheBestKeptAfterARestart()
	{
		string save = Save("unlocked_mission", 3);
		string run = GameRun.Play(save, "seconds 3", "click btcancel", "seconds 1", "click btEndlessMode", "seconds 1", "click btEndless_H", "seconds 3",
			"click btPlay", "seconds 3", "click btPlay", "seconds 1.5", "screen", "seconds 25", "screen", "click btCancel", "seconds 1", "screen");
		Assert.Matches("\\[H_UIPlaying\\]\n  labels: \"0\" \"2\\d米\" \"1\" \"x1\"\n", GameRun.After(run, "seconds 1.5"));
		Assert.Contains("[UISureDialogRoad]", GameRun.After(run, "seconds 25"));
		// This captures the best distance shown on the failed screen. It is compared against the
		// main menu's endless entry after a restart.
		string best = Regex.Match(GameRun.After(run, "click btCancel"), "\\[UIGameFailed\\]\n  labels: \"任务失败\" \"最佳 (\\d+)米\"").Groups[1].Value;
		Assert.True(int.Parse(best) > 300, best);
		string again = GameRun.Play(save, "seconds 3", "click btcancel", "seconds 1", "click btEndlessMode", "seconds 1", "screen");
		Assert.Contains("\"公路模式\" \"最佳: " + best + "米\"", again);
	}

	[Fact]
	public void ZombiesCatchOnFromTheRoadsideAndASwerveAwayThrowsThemOff()
	{
		string run = Play(Save("unlocked_mission", 3), 3, "click btPlay", "seconds 7", "find H_Zombie", "screen", "hold btLeft 0.8", "find H_Zombie", "screen");
		// The text before the hold shows a zombie hanging on the car's right side (hangR0) at 290
		// m. After the left swerve it is gone, and the kill label reads 2.
		string before = run.Substring(0, run.IndexOf("> hold"));
		Assert.Contains("carHolder/hangR0/H_Zombie0(Clone)", before);
		Assert.Contains("[H_UIPlaying]\n  labels: \"0\" \"290米\"", before);
		Assert.DoesNotContain("hangR0/", GameRun.After(run, "find H_Zombie"));
		Assert.Contains("[H_UIPlaying]\n  labels: \"2\"", GameRun.After(run, "find H_Zombie"));
	}

	// ---- in process: what no typed command reaches, and the rules under the jobs ----

	static void Click(string name)
	{
		// GameObject.Find returns null for a missing or inactive object, so the name must be live.
		// Press, release and click are sent without requiring a receiver, then a frame runs so the
		// handlers' effects show.
		GameObject go = GameObject.Find(name);
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		Host.RunFrame();
	}

	// The highway scene of a mission, driving, with nothing created on the road unless asked.
	static H_Car Drive(int mission, bool empty)
	{
		// Fresh.Scene starts from an empty save. The statics below are then set before loading the
		// highway scene, because they persist between tests.
		Fresh.Scene(0, GameRun.NewSave());
		// A fixed seed makes random spawns repeat from run to run.
		Random.seed = 1;
		for (int i = 0; i < GameData.tutorialCompleteList.Length; i++) GameData.tutorialCompleteList[i] = true;
		GameData.hasPassHighwayTutorial = true;
		GameData.isHighwayButtonCtrl = true;
		GameData.healthBags = 1;
		GameData.currentCarType = 0;
		GameData.carLevelList[0, 0] = 0;
		GameController.isDirectToOver = false;
		GameController.gameMode = GameMode.CAREER;
		GameController.setCareerLevel(mission);
		Application.LoadLevel(3);
		// One second lets the scene create its objects before the MonoInstance lookups.
		Host.RunSeconds(1);
		// With both creators disabled, only blocks placed by Block appear on the road.
		MonoInstance<H_RoadBlockCreator>.instance.enabled = !empty;
		MonoInstance<H_ZombieCreator>.instance.enabled = !empty;
		Click("btPlay");
		Host.RunSeconds(2);
		return MonoInstance<H_Car>.instance;
	}

	static void Block(float x)
	{
		// The block is placed at the given x and z 20, then reset. Three seconds of driving let
		// the collision happen before the caller asserts.
		GameObject block = Object.Instantiate(Resources.Load("Highway/H_RoadBlock0")) as GameObject;
		block.transform.position = new Vector3(x, 0f, 20f);
		block.GetComponent<H_RoadBlock>().reset();
		Host.RunSeconds(3);
	}

	[Fact]
	public void OnlyAHeadOnRoadBlockCostsHealthTheHealthBagRepairsAndTheLastHitWrecksTheCar()
	{
		H_Car car = Drive(3, true);
		UISprite health = H_UIPlaying.instance.uiGetter.imgHealthProgress;
		Block(car.transform.position.x);
		// A head-on hit halves health, taking it from 1 to 0.5.
		Assert.Equal(CarCollsionType.MIDDLE, car.collisionType);
		Assert.Equal(0.5f, health.fillAmount);
		// A block 2.9 to the side gives a LEFT collision and costs nothing.
		Block(car.transform.position.x + 2.9f);
		Assert.Equal(CarCollsionType.LEFT, car.collisionType);
		Assert.Equal(0.5f, health.fillAmount);
		Click("btHealthAdd");
		Assert.Equal(1f, health.fillAmount);
		Assert.Equal(0, GameData.healthBags);
		// Mission 1 with the highway tutorial not passed: a head-on hit still registers as MIDDLE
		// but leaves health at 1.
		GameController.setCareerLevel(1);
		GameData.hasPassHighwayTutorial = false;
		Block(car.transform.position.x);
		Assert.Equal(CarCollsionType.MIDDLE, car.collisionType);
		Assert.Equal(1f, health.fillAmount);
		GameController.setCareerLevel(3);
		GameData.hasPassHighwayTutorial = true;
		// Back on mission 3 with full health, two head-on hits take it from 1 to 0.5 to 0, and the
		// car dies into save-me.
		Block(car.transform.position.x);
		Block(car.transform.position.x);
		Assert.Equal(0f, health.fillAmount);
		Assert.True(car.hasDie && MonoInstance<H_GameStateController>.instance.stateMachine.isInState(H_GameStateSaveMe.getInstance()));
	}

	[Fact]
	public void TheGunFiresOnlyWithAFullCollectorWhichItEmpties()
	{
		Drive(3, false);
		Host.RunSeconds(3);
		H_Collector collector = MonoInstance<H_Collector>.instance;
		H_Gun gun = MonoInstance<H_Gun>.instance;
		// Filling the collector is the condition for btFire to start the gun. Firing then empties
		// it.
		collector.addAmmoProgress(1f);
		int killed = collector.totalKilledZombieCount;
		Click("btFire");
		Assert.True(gun.isShooting);
		Assert.False(collector.isProgressFull);
		Host.RunSeconds(4.5f);
		Assert.False(gun.isShooting);
		Assert.True(collector.totalKilledZombieCount > killed);
		// This calls the playing state's handler directly with the collector empty. The gun must
		// stay off.
		H_GameStatePlaying.getInstance().onButtonClick(MonoInstance<H_GameStateController>.instance, H_UIPlaying.instance.uiGetter.btFire);
		Assert.False(gun.isShooting);
	}

	[Fact]
	public void SaveMePaidThroughTheBillingResultRevivesTheCarWithTheBagsItemsAndAFailedPaymentKeepsTheOffer()
	{
		H_Car car = Drive(3, false);
		H_GameStateController controller = MonoInstance<H_GameStateController>.instance;
		// Forcing the car's die state leads the controller to save-me within the three seconds.
		car.stateMachine.changeState(H_CarStateDie.getInstance());
		Host.RunSeconds(3);
		Assert.True(controller.stateMachine.isInState(H_GameStateSaveMe.getInstance()));
		// A result of "1" is treated as failed: the offer stays and time remains stopped.
		controller.SendMessage("payResult", "{\"result\":\"1\"}");
		Host.RunSeconds(1);
		Assert.True(controller.stateMachine.isInState(H_GameStateSaveMe.getInstance()));
		Assert.Equal(0f, Time.timeScale);
		// The distance is read while time is stopped, so the growth checked later comes only from
		// the revived run.
		float distance = MonoInstance<H_Taximeter>.instance.distance;
		controller.SendMessage("payResult", "{\"result\":\"0\"}");
		Host.RunSeconds(2);
		Assert.True(controller.stateMachine.isInState(H_GameStatePlaying.getInstance()));
		Assert.False(car.hasDie);
		Assert.Equal(1f, H_UIPlaying.instance.uiGetter.imgHealthProgress.fillAmount);
		Assert.True(MonoInstance<H_Taximeter>.instance.distance > distance + 10f);
		// Drive set one health bag, and the paid revive adds ten, giving 11 written to
		// PlayerPrefs.
		Assert.Equal(11, PlayerPrefs.GetInt("health_bags"));
	}

	[Fact]
	public void EveryHighwayMissionHasALevelOfItsOwnAndEndlessStagesPastTheLastRepeatIt()
	{
		// Each of missions 0 to 79 that is not a gunner mission sets the career level, then maps
		// it to a highway level index.
		var levels = Enumerable.Range(0, 80).Where(m => !GameController.isMissionGunner(m)).Select(m =>
		{
			GameController.setCareerLevel(m);
			return H_Data.getLevelData(GameController.getHighwayLevelIndex());
		}).ToList();
		// Distinct compares the level data objects, so 39 means 39 separate objects across those
		// missions.
		Assert.Equal(39, levels.Distinct().Count());
		Assert.All(levels, l => Assert.Equal(3, l.zombiePropertyList.Length));
		// Stages 9 and 50 share one object while stage 8 has its own, so stage 9 onward reuses the
		// same level.
		Assert.Same(H_Data.getEndlessLevelData(9), H_Data.getEndlessLevelData(50));
		Assert.NotSame(H_Data.getEndlessLevelData(8), H_Data.getEndlessLevelData(9));
	}
}
