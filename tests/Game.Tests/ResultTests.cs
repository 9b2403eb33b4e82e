/*
 * Checks what follows the end of a mission: the result and failed screens and their buttons, the
 * lottery wheel, and the bookkeeping of GameController.completeCurrentMission. One test plays a
 * scripted run. The others drive scenes in this process: Mission loads the loading scene and then
 * the mission's scene with isDirectToOver set, so the mission ends as soon as Play is clicked, and
 * Until runs frames until a condition holds. xUnit builds a new instance for each test, so the
 * fields keep the unlocked and current mission seen at its start. Dispose puts those back and
 * clears the three show flags, since that state is static.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ResultTests : IDisposable
{
	/// <summary>
	/// Read when the instance is built, before the test changes them.
	/// </summary>
	readonly int unlocked = GameData.unlockedMission, current = GameData.currentMission;

	public void Dispose()
	{
		// A chained assignment, so all three flags end false.
		GameController.isDirectToOver = GameController.willAutoShowRateDialog = GameController.willAutoShowLimitedTimeOffer = false;
		GameData.unlockedMission = unlocked;
		GameData.currentMission = current;
	}

	static int Number(string text, string pattern)
	{
		// Returns group 1 of the first match; with no match the group is empty and int.Parse
		// throws, which fails the test. For example, the pattern "\"章节 2\" \"(\\d+)\"" on the text
		// "\"章节 2\" \"14\"" gives 14.
		return int.Parse(Regex.Match(text, pattern).Groups[1].Value);
	}

	[Fact]
	public void CompletedMissionShowsResultsAndUnlockHintNextGoesToTheChaptersAndTheSaveKeepsThem()
	{
		// missions 1-10 done with a star each, the first car at its top level
		string save = MainMenuTests.Save(Enumerable.Range(0, 10).SelectMany(i => new object[] { "mission_star_" + i, 1 }).Concat(new object[] {
			"unlocked_mission", 10, "has_pass_highway_tutorial", 1, "car_level_0_0", 5, "car_level_0_1", 5, "car_level_0_2", 5 }).ToArray());
		// Opens the first mission of chapter 2, goes through both btPlay screens, and gives the
		// mission 60 seconds to end with no input.
		string run = GameRun.Play(save, "seconds 3", "click btStoryMode", "seconds 2", "click btNextChapter", "seconds 1",
			"click chapterOne2/mission0", "seconds 4", "click btPlay", "seconds 4", "click btPlay", "seconds 60", "screen",
			"click btLater", "screen", "click btNext", "seconds 4", "screen");
		// left untapped, the result rows and the earned stars come in as their clips end
		string done = GameRun.After(run, "seconds 60");
		// The complete screen shows all three stars, the task star, the unlock hint and the rating
		// dialog together.
		Assert.Contains("[UIGameComplete]\n  labels: \"任务完成\" \"完成任务\"", done);
		Assert.Contains("stars: imgStar0=star, imgStar1=star, imgStar2=star, imgTaskStar0=star_enable", done);
		Assert.Contains("新机枪已解锁！", done);
		Assert.Contains("[UIRateDialog]", done);
		// btLater closes only the rating dialog, and the coins line then gives the reward that is
		// parsed below.
		string results = GameRun.After(run, "click btLater");
		Assert.DoesNotContain("[UIRateDialog]", results);
		int money = Number(results, "\"获得金币数 +(\\d+)\"");
		Assert.True(money > 0);
		// btNext loads scene 1, the main menu.
		Assert.Contains("scene 1 (1-mainMenu)", GameRun.After(run, "click btNext"));
		string again = GameRun.Play(save, "seconds 3", "click btStoryMode", "seconds 2", "screen");
		// On the rerun of the same save the head bar shows exactly the parsed reward, so the coins
		// were saved.
		Assert.Contains("[UIHead]\n  labels: \"" + money + "\"", again);
		Assert.Contains("\"任务  12\"", again);
		// The number after the chapter 2 label must now be above 10, the sum of the ten one-star
		// entries written into the save.
		Assert.True(Number(again, "\"章节 2\" \"(\\d+)\"") > 10);
	}

	static void Click(GameObject go)
	{
		// The same press, release and click messages as MainMenuTests.Click, sent to an object
		// already in hand and followed by one frame.
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		Host.RunFrame();
	}

	// The loading scene (its texts stay for the game), then the mission's scene up to its start button, set to end at once.
	static void Mission(int scene, int mission, bool win)
	{
		// Career mode, with the mission both current and the highest unlocked, and the rating for
		// the first mission marked as shown.
		GameController.gameMode = GameMode.CAREER;
		GameData.currentMission = mission;
		GameData.unlockedMission = mission;
		// The elements are set in place, and Dispose does not put them back.
		for (int i = 0; i < GameData.tutorialCompleteList.Length; i++) GameData.tutorialCompleteList[i] = true;
		GameData.hasMissionRateList[0] = true;
		GameController.nextLevel = 1;
		// The loading scene runs once on a new save; then the mission's own scene is loaded and
		// given one frame.
		Fresh.Scene(0, GameRun.NewSave());
		Application.LoadLevel(scene);
		Host.RunFrame();
		// Set after the scene load, together with the result to report, so the mission ends at
		// once when Play is clicked.
		GameController.isDirectToOver = true;
		GameController.isDirectToOver_Win = win;
		Ready();
	}

	static void Ready()
	{
		// Waits until the prepare screen is active and no UI switch is running, so the next click
		// reaches a settled screen.
		Until(() => UIPrepare.instance.uiGetter != null && UIPrepare.instance.uiGetter.gameObject.activeInHierarchy && !MonoInstance<UISwitcher>.instance.isUIChanging);
	}

	static void Until(Func<bool> done)
	{
		// Runs at most 600 frames; reaching the limit does not fail by itself, so the assertions
		// after each wait catch a condition that never held.
		for (int i = 0; i < 600 && !done(); i++) Host.RunFrame();
	}

	static void Play()
	{
		Click(UIPrepare.instance.uiGetter.btPlay);
	}

	static void PlayToResult()
	{
		Play();
		// The result is ready when the complete screen's animation has shown and the game state's
		// result animation is over.
		Until(() => UIGameComplete.instance.hasShowAnim && MonoInstance<H_GameStateController>.instance.hasResultAnimOver);
	}

	[Fact]
	public void RetryReplaysTheSameMissionAndOnlyItsFirstThreeStarEndGivesAFreeSpin()
	{
		// Mission 1 in scene 3, set to win; its free lottery has not been given and two spins
		// remain.
		Mission(3, 1, true);
		GameData.hasMissionFreeLotteryList[1] = false;
		GameData.remainRotateTableCount = 2;
		for (int run = 0; run < 2; run++)
		{
			Ready();
			Play();
			// Five kills bring the count of completed tasks to 2.
			for (int i = 0; i < 5; i++) MonoInstance<H_TaskSystem>.instance.onZombieKilled();
			Until(() => UIGameComplete.instance.hasShowAnim && MonoInstance<H_GameStateController>.instance.hasResultAnimOver);
			Assert.Equal(2, MonoInstance<H_TaskSystem>.instance.getCurrentCompleteCount());
			// The first win adds one spin, from 2 to 3, and marks the free lottery as given; the
			// second win finds it marked and leaves the count at 3.
			Assert.Equal(3, GameData.remainRotateTableCount);
			Assert.True(GameData.hasMissionFreeLotteryList[1]);
			// Completing moves the current mission on to 2; retry sets it back to 1 and reloads
			// scene 3, whose new complete screen has no getter yet.
			Assert.Equal(2, GameData.currentMission);
			Click(UIGameComplete.instance.uiGetter.btRetry);
			Host.RunFrame();
			Assert.Null(UIGameComplete.instance.uiGetter);
			Assert.Equal(3, Application.loadedLevel);
			Assert.Equal(1, GameData.currentMission);
		}
	}

	[Fact]
	public void SkippingTheGunnerResultShowsAllAtOnceAndRetryOfALaterMissionGoesThroughTheCarport()
	{
		// Mission 2 in scene 5, with unlocked raised to 3 after the scenes load.
		Mission(5, 2, true);
		GameData.unlockedMission = 3;
		Play();
		Until(() => UIGameComplete.instance.uiGetter != null && !MonoInstance<UISwitcher>.instance.isUIChanging);
		UIGameCompleteGetter view = UIGameComplete.instance.uiGetter;
		// While its clip runs, the second result row sits 800 units left of its place.
		Assert.Equal(-800f, view.resultAnims[1].transform.localPosition.x);
		// One press and release skips the clips, and the row jumps to x 0.
		Host.SetMouse(new Vector3(400, 240, 0), true);
		Host.RunFrame();
		Host.SetMouse(new Vector3(400, 240, 0), false);
		Host.RunFrame();
		Assert.Equal(0f, view.resultAnims[1].transform.localPosition.x);
		// The coin line uses integer division of the bonus by missioncompletetimes[2]; a bonus of
		// 3000 over 2 would read 1500 after the spaces.
		Assert.Equal("获得金币数         " + GameController.missionBonusList[2] / GameController.missioncompletetimes[2], view.txtMoney.text);
		Click(view.btRetry);
		// Here retry loads scene 2 and keeps mission 2 current, unlike the scene 3 reload for
		// mission 1 above.
		Until(() => Application.loadedLevel == 2);
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(2, GameData.currentMission);
	}

	[Fact]
	public void FailedScreenRestartGoesToTheCarportExitToTheMenuAndContinueDrivesOn()
	{
		// Each button gets a fresh mission, because each one leaves the mission's scene.
		foreach (string button in new[] { "btRestart", "btExit", "btContinue" })
		{
			Mission(3, 1, false);
			Play();
			// A lost mission shows the sure dialog first; cancelling it reveals the failed screen.
			Until(() => UISureDialog.instance.uiGetter.gameObject.activeInHierarchy && !MonoInstance<UISwitcher>.instance.isUIChanging);
			Click(UISureDialog.instance.uiGetter.btCancel);
			Until(() => !MonoInstance<UISwitcher>.instance.isUIChanging);
			UIGameFailedGetter view = UIGameFailed.instance.uiGetter;
			Assert.True(view.gameObject.activeInHierarchy);
			// Reads the getter's public field named after the button; for a missing name GetField
			// returns null and this line throws.
			Click((GameObject)typeof(UIGameFailedGetter).GetField(button).GetValue(view));
			// Expected scene: restart goes to 2, exit to 1, and continue stays in 3.
			int level = button == "btRestart" ? 2 : button == "btExit" ? 1 : 3;
			Until(() => Application.loadedLevel == level && !MonoInstance<UISwitcher>.instance.isUIChanging);
			Assert.Equal(level, Application.loadedLevel);
			// Continuing makes the highway playing screen the current UI again.
			if (level == 3) Assert.Same(H_UIPlaying.instance, MonoInstance<UISwitcher>.instance.getCurrentUI(true));
		}
	}

	[Fact]
	public void LotterySpinAddsItsBonusAndTheSaveKeepsIt()
	{
		Mission(3, 1, true);
		// One spin is left, so the wheel can be turned once.
		GameData.remainRotateTableCount = 1;
		PlayToResult();
		Click(UIGameComplete.instance.uiGetter.btLottery);
		Until(() => !MonoInstance<UISwitcher>.instance.isUIChanging);
		// The counters are in the order grenades, health bags, money, landmines, the same order as
		// the bonus type array below.
		int[] before = { GameData.handGrenades, GameData.healthBags, GameData.money, GameData.landmines };
		int spins = GameData.remainRotateTableCount;
		// inside the wheel's radius a quarter turn back in one frame turns the table back 45 degrees;
		// held still, then let go, it does not spin
		Transform table = UILottery.instance.uiGetter.rotateTable.tableHolder;
		float start = table.localEulerAngles.y;
		Host.SetMouse(new Vector3(500, 240, 0), true);
		Host.RunFrame();
		Host.SetMouse(new Vector3(400, 340, 0), true);
		Host.RunFrame();
		// DeltaAngle gives the shortest signed difference, so a turn across 0/360 still reads -45;
		// precision 1 compares after rounding to one decimal.
		Assert.Equal(-45f, Mathf.DeltaAngle(start, table.localEulerAngles.y), 1);
		for (int i = 0; i < 10; i++) Host.RunFrame();
		Host.SetMouse(new Vector3(400, 340, 0), false);
		Host.RunFrame();
		// A sweep along y 400, 100 pixels a frame from 150 to 650, followed by a release, spins
		// the wheel.
		for (int i = 0; i <= 5; i++)
		{
			Host.SetMouse(new Vector3(150 + 100 * i, 400, 0), true);
			Host.RunFrame();
		}
		Host.SetMouse(new Vector3(650, 400, 0), false);
		// Waits until a result holder lights up; its index is the slot won.
		Until(() => UILottery.instance.uiGetter.ojResultHolders.Any(h => h.activeSelf));
		int slot = Array.FindIndex(UILottery.instance.uiGetter.ojResultHolders, h => h.activeSelf);
		int[] after = { GameData.handGrenades, GameData.healthBags, GameData.money, GameData.landmines };
		// kind is -1 when the slot's bonus is none of the four, and then every counter must stay
		// unchanged.
		int kind = Array.IndexOf(new[] { BonusType.HAND_GRENADE, BonusType.HEALTH_BAG, BonusType.MONEY, BonusType.LAND_MINE }, UILottery.bonusList[slot]);
		// For example, a MONEY slot worth 2000 must raise only the money, by 2000.
		for (int i = 0; i < 4; i++) Assert.Equal(before[i] + (i == kind ? UILottery.bonusNumList[slot] : 0), after[i]);
		Assert.Equal(spins - 1, GameData.remainRotateTableCount);
		string save = Host.PlayerPrefsPath;
		// Reset drops this process's PlayerPrefs; pointing back at the same file and zeroing the
		// counters shows that readAllData finds the new values in the save.
		Host.Reset();
		Host.PlayerPrefsPath = save;
		GameData.money = GameData.healthBags = GameData.handGrenades = GameData.landmines = 0;
		GameData.readAllData();
		Assert.Equal(after, new[] { GameData.handGrenades, GameData.healthBags, GameData.money, GameData.landmines });
	}

	[Fact]
	public void CompletingKeepsTheBestStarsUnlocksOnceAndStartsTheOfferAndTheRatingOnceWithTheirHints()
	{
		// A new save; the offer, the rating and gun 1 are marked not done, so completing can start
		// them.
		Fresh.Scene(0, GameRun.NewSave());
		GameData.hasLimitedTimeOfferShowedList[0] = false;
		GameData.hasMissionRateList[1] = false;
		GameData.boughtGunList[1] = false;
		GameController.willAutoShowLimitedTimeOffer = false;
		GameData.currentMission = GameData.unlockedMission = 3;
		GameData.missionStarList[3] = 0;
		// Mission 3 goes from 0 stars to 2: the offer starts with time left and mission 4 unlocks.
		GameController.completeCurrentMission(2);
		Assert.True(GameController.willAutoShowLimitedTimeOffer);
		Assert.True(Platform.getRemainLimitedTime() > 0);
		Assert.Equal(4, GameData.unlockedMission);
		GameController.willAutoShowLimitedTimeOffer = false;
		// Replaying mission 3 with 1 star keeps the best score of 2, leaves unlocked at 4 and
		// moves current on to 4.
		GameController.setCareerLevel(3);
		GameController.completeCurrentMission(1);
		Assert.Equal(2, GameData.missionStarList[3]);
		Assert.Equal(4, GameData.unlockedMission);
		Assert.Equal(4, GameData.currentMission);
		GameData.currentMission = GameData.unlockedMission = 3;
		// A third completion of mission 3 does not start the offer again.
		GameController.completeCurrentMission(1);
		Assert.False(GameController.willAutoShowLimitedTimeOffer);
		GameData.currentMission = GameData.unlockedMission = 9;
		// Completing mission 9 gives the hint built from text_aa, 1 and text_bb, and no rating
		// yet.
		GameController.completeCurrentMission(1);
		Assert.Equal(GameTextDes.Instance.text_aa + 1 + GameTextDes.Instance.text_bb, GameController.endGameUnlockHint);
		Assert.False(GameController.willAutoShowRateDialog);
		// This call completes the mission that current moved on to; it starts the rating and gives
		// the gun hint, since gun 1 is marked not bought.
		GameController.completeCurrentMission(1);
		Assert.True(GameController.willAutoShowRateDialog);
		Assert.Equal(GameTextDes.Instance.endGameUnlockHint_Gun, GameController.endGameUnlockHint);
		GameData.currentMission = GameData.unlockedMission = 10;
		// Completing mission 10 again turns the rating flag back off.
		GameController.completeCurrentMission(1);
		Assert.False(GameController.willAutoShowRateDialog);
	}
}
