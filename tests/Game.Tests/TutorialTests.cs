/*
 * Tests the game's tutorial steps and mission tasks in two ways. Some tests script whole runs as
 * text commands through GameRun; Outputs cuts the printed output per command, and Step reads the
 * tutorial text from each screen snapshot. Others set up scenes in-process through Fresh,
 * FirstGunnerMission and Click, then call the tutorial, task and game-state members directly.
 * GameData and GameController settings are static, so they are shared by every test in the process
 * and must be set before a level loads.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class TutorialTests
{
	// What each of a run's commands starting with the given text printed, in order.
	static string[] Outputs(string run, string command)
	{
		// Splits the run before every line that starts with "> ", so each piece is one command
		// echo plus what it printed. Matching is by prefix, so "click btPlay" also picks up any
		// command that merely starts with that text. For example, pieces "> screen…", "> click
		// btPlay…" and "> screen…" give two results for "screen".
		return Regex.Split(run, "\n(?=> )").Where(c => c.StartsWith("> " + command)).ToArray();
	}

	// The tutorial's describe text as the screen shows it, or "" when no step shows.
	static string Step(string screen)
	{
		// Takes only the first quoted label on the line right after the [TutorialController]
		// header. A screen without that section yields "", so shown and empty steps line up in one
		// array.
		Match m = Regex.Match(screen, "\\[TutorialController\\]\n  labels: \"([^\"]*)\"");
		return m.Success ? m.Groups[1].Value : "";
	}

	[Fact]
	public void NewSaveGunnerTutorialWalksItsStepsEachWaitingForItsOperationAndNotAgainAfterARestart()
	{
		string save = GameRun.NewSave();
		// Fourteen "screen" snapshots, matching the fourteen entries of steps below. The second
		// "click btPlay" is sent while the welcome step still shows.
		string run = GameRun.Play(save, "seconds 3", "click btClaim", "seconds 1", "click btStoryMode", "seconds 1", "click chapterOne1/mission0", "seconds 3",
			"touch 400 240", "seconds 2", "click btUpgradeRocket", "seconds 2", "click btBuy", "seconds 2", "click btBack", "seconds 2", "click btPlay", "seconds 5",
			"screen", "click btPlay", "touch 400 240", "seconds 2", "screen", "touch 400 240", "seconds 2", "screen", "drag 100 240 700 240 30", "seconds 2",
			"touch 400 240", "seconds 1", "screen", "find finger", "click btPlay", "seconds 2", "touch 400 240", "seconds 1", "screen", "click btFire", "seconds 2", "screen",
			"find finger", "touch 400 240", "seconds 2", "screen", "find finger", "touch 400 240", "seconds 2", "screen", "click btHealthBag", "seconds 2", "screen",
			"click btHandGrenade", "seconds 2", "screen", "click btLandmine", "seconds 2", "screen", "click btRocket", "seconds 2", "click btGun", "seconds 1", "screen",
			"hold btFire 5", "screen", "seconds 4", "screen", "click btPause", "seconds 1");
		// One entry per snapshot, in order, where "" means no step shows. The turn text appears
		// twice because a touch did not end that step; the drag that follows does.
		string[] steps = { "欢迎！僵尸正从四面八方涌来，点击屏幕继续", "滑动屏幕来转身", "滑动屏幕来转身", "点击开始按钮", "按住开火按钮射击", "击杀携带道具的僵尸可以获得道具",
			"车辆耐久降低了", "点击使用修理包", "拖动手雷扔向僵尸", "拖动地雷放到地上", "点击切换重型武器", "", "弹匣打空后会自动换弹", "" };
		Assert.Equal(steps, Outputs(run, "screen").Select(Step).ToArray());
		// Fire was released while the reload step held its collider off: the gun stopped and reloaded.
		Assert.Contains("imgAmmoProgress=1.00", Outputs(run, "screen")[13]);
		// Index 1 is the click sent during the welcome step, which the tutorial blocked.
		Assert.Contains("btPlay does not take input now", Outputs(run, "click btPlay")[1]);
		string[] fingers = Outputs(run, "find finger");
		// The three lookups follow the fourth, sixth and seventh snapshots, and each step puts the
		// pointer under its own path.
		Assert.Contains("TutorialController/finger at", fingers[0]);
		Assert.Contains("fingerPosHolder/finger_right at", fingers[1]);
		Assert.Contains("fingerPosHolder/finger_up at", fingers[2]);

		// A second run from the same save string skips the claim click. It must reach the prepare
		// and playing screens with no tutorial section anywhere in its output.
		string again = GameRun.Play(save, "seconds 3", "click btStoryMode", "seconds 1", "click chapterOne1/mission0", "seconds 3", "click btPlay", "seconds 5", "screen",
			"click btPlay", "seconds 2", "screen");
		string[] s = Outputs(again, "screen");
		Assert.Contains("[UIPrepare]\n  labels: \"当前任务\" \"无僵尸自爆\" \"机枪击杀\" \"4\" \"开始\"", s[0]);
		Assert.Contains("[UIPlaying]", s[1]);
		Assert.DoesNotContain("[TutorialController]", again);
	}

	[Fact]
	public void FirstHighwayTutorialWalksItsStepsEachWaitingForItsOperationAndNotAgainAfterARestart()
	{
		// The first gunner mission is won and its carport steps are done; nothing else is saved.
		string save = GameRun.Save(Enumerable.Range(0, 45).SelectMany(i => new object[] { "tutorial_complete_" + i, i >= 36 && i <= 40 ? 1 : 0 })
			.Concat(new object[] { "unlocked_mission", 1 }).ToArray());
		// GameRun.Save takes alternating keys and values: keys tutorial_complete_0 to _44 get 1
		// only for 36 to 40, so i = 36 gives "tutorial_complete_36", 1 and i = 35 gives 0. The run
		// yields six snapshots, and the tilt step is still up after tilting one way but gone after
		// tilting back.
		string run = GameRun.Play(save, "seconds 3", "click btClaim", "seconds 1", "click btStoryMode", "seconds 1", "click chapterOne1/mission1", "seconds 3",
			"click btPlay", "seconds 5", "screen", "click btPlay", "touch 400 240", "seconds 2", "screen", "touch 400 240", "seconds 1", "click btTiltCtrl", "seconds 2",
			"touch 400 240", "seconds 1", "screen", "click btPlay", "seconds 2", "screen", "tilt 0.4", "seconds 1", "screen", "tilt -0.4", "seconds 1", "tilt 0", "screen",
			"click btPause", "seconds 1", "click btResume", "seconds 1");
		string[] steps = { "欢迎来到公路模式！点击屏幕继续", "请选择操控方式", "点击开始按钮", "左右倾斜手机来转向", "左右倾斜手机来转向", "" };
		Assert.Equal(steps, Outputs(run, "screen").Select(Step).ToArray());
		Assert.Contains("btPlay does not take input now", Outputs(run, "click btPlay")[1]);
		// The second snapshot must show the choice panel with both control buttons, including the
		// btTiltCtrl the run clicks.
		Assert.Contains("[selectCtrl]\n  labels: \"请选择操控方式\" \"按键操控\" \"重力感应\"\n  buttons: btButtonCtrl, btTiltCtrl", Outputs(run, "screen")[1]);

		// As in the gunner test, a rerun from the same save must show the prepare and highway
		// playing screens with no tutorial.
		string again = GameRun.Play(save, "seconds 3", "click btStoryMode", "seconds 1", "click chapterOne1/mission1", "seconds 3", "click btPlay", "seconds 5", "screen",
			"click btPlay", "seconds 2", "screen");
		string[] s = Outputs(again, "screen");
		Assert.Contains("[UIPrepare]\n  labels: \"当前任务\" \"不撞路障\" \"击杀僵尸\" \"5\" \"开始\"", s[0]);
		Assert.Contains("[H_UIPlaying]", s[1]);
		Assert.DoesNotContain("[TutorialController]", again);
	}

	// The first gunner mission with its tutorial done, up to its prepare screen, in this process.
	static void FirstGunnerMission()
	{
		// Marking every tutorial done before the level loads keeps steps from starting on their
		// own; tests then clear single flags so that chosen steps can start.
		Fresh.Scene(0, GameRun.NewSave());
		for (int i = 0; i < GameData.tutorialCompleteList.Length; i++) GameData.tutorialCompleteList[i] = true;
		GameController.isAddTutorial = true;
		GameController.gameMode = GameMode.FAMILY;
		GameController.setCareerLevel(0);
		GameData.unlockedMission = 0;
		GameData.missionStarList[0] = 0;
		Application.LoadLevel(4);
		Host.RunSeconds(5);
	}

	static void Click(GameObject go)
	{
		// Sends press, release and click in that order; DontRequireReceiver lets objects without a
		// handler ignore a message. The frame afterwards lets handlers' follow-up run before the
		// caller asserts.
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		Host.RunFrame();
	}

	[Fact]
	public void TheHighwayControlChoiceTakesItsClickAlsoWhenShownAgain()
	{
		Fresh.Scene(0, GameRun.NewSave());
		for (int i = 0; i < GameData.tutorialCompleteList.Length; i++) GameData.tutorialCompleteList[i] = true;
		GameController.gameMode = GameMode.CAREER;
		GameController.setCareerLevel(1);
		Application.LoadLevel(3);
		Host.RunSeconds(1);
		// endTutorial is swapped for a counter, so only the panel's own handling is exercised.
		TutorialUISelectCtrl_H choice = MonoInstance<TutorialController>.instance.ojSelectCtrl.GetComponent<TutorialUISelectCtrl_H>();
		int ended = 0;
		choice.endTutorial = () => ended++;
		// Show, hide the whole panel, show again, then click once. ended must be exactly 1, so a
		// repeated show may neither lose the click nor end the tutorial twice.
		choice.show();
		choice.gameObject.SetActiveRecursively(false);
		choice.show();
		GameData.isHighwayButtonCtrl = true;
		Click(choice.btTiltCtrl);
		Assert.False(GameData.isHighwayButtonCtrl);
		Assert.Equal(1, ended);
	}

	[Fact]
	public void CompleteScreenShowsTheMetTaskDoneAndTheMissedOneNotAndTheStarsFollow()
	{
		FirstGunnerMission();
		try
		{
			// These static switches would stay set for later tests in the process, so the finally
			// block restores them.
			GameController.isDirectToOver = true;
			GameController.isDirectToOver_Win = true;
			GameController.isResult3stars = false;
			// a zombie blows itself up (the "no self-explode" task is missed), four die by the machine gun (met)
			TaskSystem tasks = MonoInstance<TaskSystem>.instance;
			tasks.onZombieSelfExplode();
			for (int i = 0; i < 4; i++) tasks.onZombieDie(ZombieDieType.GUN, false);
			// After play, six seconds pass, then a single tap at (400, 240) is held for one frame
			// before the complete screen is read.
			Click(UIPrepare.instance.uiGetter.btPlay);
			Host.RunSeconds(6);
			Host.SetMouse(new Vector3(400, 240, 0), true);
			Host.RunFrame();
			Host.SetMouse(new Vector3(400, 240, 0), false);
			Host.RunSeconds(1);
			UIGameCompleteGetter g = UIGameComplete.instance.uiGetter;
			// Skip(1) drops the first row. The missed task shows its name with a trailing space
			// and no count, and the met one shows 4/4. One of two met tasks leaves two of three
			// stars, and that value is also saved as the mission's stars.
			Assert.Equal(new[] { "无僵尸自爆 ", "机枪击杀 4/4" }, g.txtTaskNames.Skip(1).Select(l => l.text));
			Assert.Equal(new[] { "star_disable", "star_enable" }, g.imgTaskStars.Skip(1).Select(s => s.spriteName));
			Assert.Equal(new[] { true, true, false }, g.imgStars.Select(s => s.enabled));
			Assert.Equal(2, GameData.missionStarList[0]);
		}
		finally
		{
			GameController.isDirectToOver = false;
			GameController.isResult3stars = true;
		}
	}

	[Fact]
	public void AStepStartsOnlyWhenNotDoneItsPrerequisiteDoneAndNoOtherRunningAndAWaitStepEndsByItself()
	{
		FirstGunnerMission();
		TutorialController t = MonoInstance<TutorialController>.instance;
		// With every flag set, NULL_STAR reads as done; it is also the current type whenever no
		// step has started.
		Assert.True(t.isTutorialCompleted(TutorialType.NULL_STAR));
		GameData.tutorialCompleteList[(int)TutorialType.G_RELOAD] = false;
		GameData.tutorialCompleteList[(int)TutorialType.G_FIRST_BLOOD] = false;
		GameData.tutorialCompleteList[(int)TutorialType.ROCKET_BUY_BACK] = false;
		GameData.tutorialCompleteList[(int)TutorialType.CARPORT_PLAY] = false;
		Click(UIPrepare.instance.uiGetter.btPlay);
		// CARPORT_PLAY is not done, but ROCKET_BUY_BACK was cleared as well, and the test expects
		// no step to start here.
		t.onCarportCanPlay();
		Assert.Equal(TutorialType.NULL_STAR, t.currentTutorialType);
		// Running out of bullets starts the reload step, and the damage that follows must not
		// replace it with first blood while it runs.
		t.onUseOffBullet();
		t.onGunnerCarDamage(0.9f);
		Assert.Equal(TutorialType.G_RELOAD, t.currentTutorialType);
		// The reload step is still running at 2.5 seconds and has finished by 3.5 without further
		// input.
		Host.RunSeconds(2.5f);
		Assert.Equal(TutorialController.TutorialState.TUTORIAL_ING, t.tutorialState);
		Host.RunSeconds(1);
		Assert.True(GameData.tutorialCompleteList[(int)TutorialType.G_RELOAD]);
		Assert.False(GameData.tutorialCompleteList[(int)TutorialType.G_FIRST_BLOOD]);
		// A finished step does not start again; only once no step is running does damage start
		// first blood.
		t.onUseOffBullet();
		Assert.Equal(TutorialType.NULL_STAR, t.currentTutorialType);
		t.onGunnerCarDamage(0.9f);
		Assert.Equal(TutorialType.G_FIRST_BLOOD, t.currentTutorialType);
	}

	[Fact]
	public void TasksCountByKindAndTheNoTasksFailOnlyByWhatTheyForbidUntilTheNextStart()
	{
		FirstGunnerMission();
		// init pairs each task id with the value at the same index, and 0.5 is shown as 50%.
		TaskSystem tasks = new GameObject("tasks").AddComponent<TaskSystem>();
		tasks.init(new[] { 1, 3, 4, 11, 12, 13 }, new[] { 0.5f, 2, 1, 0, 0, 0 });
		Assert.Equal(new[] { "50%", "2", "1", "", "", "" }, tasks.getCurrentTaskConditons());
		tasks.onStartGame();
		// One kill each of three kinds gives 1/2 on task 3 and 1/1 on task 4, so each counts only
		// its own kind. The hint then shows task 4's name.
		tasks.onZombieDie(ZombieDieType.GUN, false);
		tasks.onZombieDie(ZombieDieType.ROCKET, false);
		tasks.onZombieDie(ZombieDieType.NULL, false);
		Assert.Equal(GameTextDes.Instance.taskNameList[4], UIPlaying.instance.uiGetter.txtTaskHint.text);
		// Of the grenade use and the shot, only task 13 is failed; tasks 11 and 12 stay met.
		tasks.onUseItem(ItemType.HAND_GRENADE);
		GameStateController game = MonoInstance<GameStateController>.instance;
		game.onShoot(true);
		game.onShoot(false);
		tasks.onEndGame();
		Assert.Equal(new[] { true, false, true, true, true, false }, tasks.getCurrentTaskCompleteFlags());
		Assert.Equal(new[] { "50/50(%)", "1/2", "1/1", "", "", "" }, tasks.getCurrentTaskProgressStrs());
		// Four of the six flags are true, so the complete count is 4.
		Assert.Equal(4, tasks.getCurrentCompleteCount());
		// The next start clears counts and failures, so the counted tasks fall to 0 with no kills.
		// What this game uses fails tasks 11, 12 and 13.
		tasks.onStartGame();
		tasks.onUseItem(ItemType.HEALTH_BAG);
		tasks.onUseGreatWeapon();
		game.onShoot(false);
		tasks.onEndGame();
		Assert.Equal(new[] { false, false, false, false, false, false }, tasks.getCurrentTaskCompleteFlags());
		Assert.Equal(new[] { "33/50(%)", "0/2", "0/1", "", "", "" }, tasks.getCurrentTaskProgressStrs());
	}
}
