/*
 * Checks the daily bonus cycle, the settings screen's volumes, toggles, about page and reset, and
 * the ranking tabs, using scripted runs and in-process calls. The save helpers come from
 * StoreTests, so the daily bonus is not due unless a test writes its own date. Unlocked puts
 * unlocked_mission 2 and the tutorial pairs ahead of the caller's keys. Endless and Join build the
 * command list for an endless game, and Music reads AudioController's private source array to tell
 * whether menu music is playing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The daily bonus, the settings and the ranking screens.
/// </summary>
public class SettingsTests
{
	/// <summary>A save with endless unlocked and every tutorial done, plus the given keys.</summary>
	static string Unlocked(params object[] keyValues)
	{
		var all = new List<object> { "unlocked_mission", 2 };
		all.AddRange(GameRun.TutorialsDone());
		all.AddRange(keyValues);
		return StoreTests.Save(all.ToArray());
	}

	static string[] Endless(string mode)
	{
		// The mode screen, the mode's button, then two btPlay clicks, with one second after each
		// step.
		return new[] { "click btEndlessMode", "seconds 1", "click " + mode, "seconds 1", "click btPlay", "seconds 1", "click btPlay", "seconds 1" };
	}

	static string[] Join(params object[] parts)
	{
		var all = new List<string>();
		foreach (object p in parts)
		{
			// Any other type fails the string cast with an InvalidCastException.
			if (p is string[]) all.AddRange((string[])p);
			else all.Add((string)p);
		}
		return all.ToArray();
	}

	static AudioSource Music()
	{
		// A private field read by reflection; the menu music source sits at index AudioType.MENU.
		var sources = (AudioSource[])typeof(AudioController).GetField("audioSources", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(AudioController.instance);
		return sources[(int)AudioType.MENU];
	}

	[Fact]
	public void TheNextDaysBonusIsDueAndClaimedOnceAlsoAfterARestart()
	{
		// Day 1 is claimed and the next date is now, so day 2 is due when the save loads.
		string save = StoreTests.Save("daily_bonus_last_claimed_day", 1, "daily_bonus_next_date", DateTime.Now.Ticks.ToString());
		string[] shown = StoreTests.Screens(GameRun.Play(save, "seconds 3", "screen", "click btClaim", "seconds 1", "screen"));
		// Day 1 reads as claimed and day 2 as claimable, worth 6000.
		Assert.Contains("[UIDailyBonus]\n  labels: \"已领取\" \"6000\" \"领取\" \"可领取\"", shown[0]);
		// Claiming puts 6000 on the menu's money label, and the restart keeps it without opening
		// the bonus again.
		Assert.Contains("[UIMainMenu]\n  labels: \"6000\"", shown[1]);
		string again = GameRun.Play(save, "seconds 3", "screen");
		Assert.Contains("[UIMainMenu]\n  labels: \"6000\"", again);
		Assert.DoesNotContain("[UIDailyBonus]", again);
	}

	[Fact]
	public void BonusDaysCountOnAndStartAgainAfterAFullCycleOrAMissedDay()
	{
		// With no save path, Platform starts from empty prefs with day 1 due.
		Host.Reset();
		Host.PlayerPrefsPath = null;
		Platform bonus = Platform.instance;
		Assert.Equal(1, bonus.nextBonusDayNumber);
		Assert.True(bonus.canShowDailyBonus());
		bonus.lastClaimedDailyBonusDayNumber = 3;
		bonus.nextBonusDate = DateTime.Now;
		// Last claimed 3 with the date due now gives day 4; at DAILY_BONUS_CICLE the count wraps
		// to 1, and a date one day past also restarts at 1.
		Assert.Equal(4, bonus.nextBonusDayNumber);
		bonus.lastClaimedDailyBonusDayNumber = GameController.DAILY_BONUS_CICLE;
		Assert.Equal(1, bonus.nextBonusDayNumber);
		bonus.lastClaimedDailyBonusDayNumber = 3;
		bonus.nextBonusDate = DateTime.Now.AddDays(-1);
		Assert.Equal(1, bonus.nextBonusDayNumber);
		// With the date one day ahead, nothing is due.
		bonus.nextBonusDate = DateTime.Now.AddDays(1);
		Assert.False(bonus.canShowDailyBonus());
	}

	[Fact]
	public void VolumesAndTheHighwayControlChangedAreShownChangedAfterARestart()
	{
		string save = Unlocked();
		string first = GameRun.Play(save, Join("seconds 3", Endless("btEndless_H"), "screen", "click btPause", "seconds 1", "click btOption",
			"seconds 1", "type sliderMusic 0.2", "type sliderSound 0.3", "click btCtrlGravity", "click btExit", "seconds 1"));
		// Before the switch, the highway screen shows left and right buttons.
		Assert.Contains("buttons: btPause, btLeft, btRight", StoreTests.Screens(first)[0]);
		string[] shown = StoreTests.Screens(GameRun.Play(save, Join("seconds 3", Endless("btEndless_H"), "screen",
			"click btPause", "seconds 1", "click btOption", "seconds 1", "screen")));
		Assert.Contains("[H_UIPlaying]", shown[0]);
		// After the restart gravity control is kept, so btLeft is gone, and the sliders read back
		// with two decimals.
		Assert.DoesNotContain("btLeft", shown[0]);
		Assert.Contains("inputs: sliderMusic=0.20, sliderSound=0.30", shown[1]);
	}

	[Fact]
	public void MusicAndSoundSwitchTheAudioAndStaySwitchedAfterARestartAndAboutOpensAndCloses()
	{
		// Music and sound both start on.
		string save = StoreTests.Save("is_music_on", 1, "is_sound_on", 1);
		StoreTests.Menu(save);
		GameData.readAllData();
		AudioController.instance.play(AudioType.MENU);
		Assert.True(Music().isPlaying);
		UISwitcher.instance.changeUI(UISetting.instance);
		Host.RunSeconds(1);
		UISettingGetter getter = UISetting.instance.uiGetter;
		// Clicking each toggle with no wait turns it off, and the playing menu music stops.
		StoreTests.Click("btMusic", 0);
		StoreTests.Click("btSound", 0);
		Assert.False(Music().isPlaying);
		// The about page is opened and closed by calling the click handler with its buttons.
		UISetting.instance.SettingButtonClick(getter.btAbout);
		Assert.True(getter.AboutPage.activeSelf);
		UISetting.instance.SettingButtonClick(getter.btAboutClose);
		Assert.False(getter.AboutPage.activeSelf);
		StoreTests.Click("btExit", 1);

		// On the same save both toggles now show off, so they were saved, and music does not start
		// until both are switched back on.
		StoreTests.Menu(save);
		GameData.readAllData();
		UISwitcher.instance.changeUI(UISetting.instance);
		Host.RunSeconds(1);
		getter = UISetting.instance.uiGetter;
		Assert.Equal("toggle_off", getter.btMusic.GetComponent<UISprite>().spriteName);
		Assert.Equal("toggle_off", getter.btSound.GetComponent<UISprite>().spriteName);
		AudioController.instance.play(AudioType.MENU);
		Assert.False(Music().isPlaying);
		StoreTests.Click("btMusic", 0);
		StoreTests.Click("btSound", 0);
		Assert.True(Music().isPlaying);
	}

	[Fact]
	public void ResetDataAsksFirstAndThenClearsTheProgressBackToANewGame()
	{
		string save = Unlocked("money", 5000, "endless_g_max_waves", 12, "mission_star_0", 3);
		// The first reset click is cancelled and the second is confirmed with btOk.
		string run = GameRun.Play(save, "seconds 3", "click btSetting", "seconds 1", "click btResetData", "seconds 1", "screen",
			"click UISureDialogGetter(Clone)/btCancel", "seconds 1", "screen", "click btResetData", "seconds 1", "click btOk", "seconds 1");
		string[] shown = StoreTests.Screens(run);
		Assert.Contains("[UISureDialog]\n  labels: \"提示\" \"确定要重置游戏进度吗？\"", shown[0]);
		Assert.Contains("[UISetting]", shown[1]);
		Assert.DoesNotContain("UISureDialog", shown[1]);
		string after = GameRun.Play(save, "seconds 3", "click btEndlessMode", "seconds 1", "screen");
		// Money of 5000 survives the reset, while endless is locked again and its button prints
		// the tip.
		Assert.Contains("[UIMainMenu]\n  labels: \"5000\" \"1\" \"1\" \"完成第二个任务解锁无尽模式\"", after);
		Host.Reset();
		Host.PlayerPrefsPath = save;
		// Read from the file the run wrote; the three progress keys must add up to 0.
		Assert.Equal(0, PlayerPrefs.GetInt("endless_g_max_waves") + PlayerPrefs.GetInt("mission_star_0") + PlayerPrefs.GetInt("unlocked_mission"));
	}

	[Fact]
	public void BothRankingTabsListTheirCellsWithThePlayersBestEndlessResult()
	{
		string save = Unlocked("self_name", "Tester", "endless_g_max_waves", 12, "endless_h_max_distance", 3456);
		string[] shown = StoreTests.Screens(GameRun.Play(save, "seconds 3", "click btRanking", "seconds 1", "screen",
			"click Tabbtngun", "seconds 1", "screen", "click Tabbtnroad", "seconds 1", "screen"));
		// 3456 shows as 3.45, so the distance is cut to two decimals, not rounded; the player's
		// row comes first, then rows 1 and 2.
		string road = "\"\\d+\" \"Tester\" \"3.45公里\" \"1\" \"[^\"]+\" \"12.95公里\" \"2\" \"[^\"]+\" \"12.45公里\"";
		Assert.Matches(road, shown[0]);
		Assert.Matches("\"\\d+\" \"Tester\" \"12 波\" \"1\" \"[^\"]+\" \"69 波\" \"2\" \"[^\"]+\" \"66 波\"", shown[1]);
		// The gun tab lists waves and marks itself on.
		Assert.Contains("inputs: Tabbtngun=on, Tabbtnroad=off", shown[1]);
		Assert.Matches(road, shown[2]);
		// Back on the road tab, no wave cells remain.
		Assert.DoesNotContain("波", shown[2]);
	}
}
