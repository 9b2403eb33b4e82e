/*
 * Checks the main menu's buttons, back navigation, ranking name entry, gift bags and exit prompts.
 * Most tests run a scripted game on a save file and search the transcript it returns, where each
 * command is echoed on a line that starts with "> "; Step cuts one command's part out of that
 * transcript. The last two tests drive the loaded scene in this process instead. There, Menu
 * resets static flags an earlier test may have changed and loads the menu, Click sends the touch
 * messages, and pay results are sent straight to the handler. ResultTests also builds its saves
 * with Save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MainMenuTests
{
	// A save as PlayerPrefs keeps it: every tutorial done, today's bonus taken, and the given keys (int or string values).
	internal static string Save(params object[] keyValues)
	{
		// Tomorrow at midnight, kept as a tick count in a string; a run started at 15:00 gets a
		// date about nine hours ahead.
		object[] bonusTaken = { "daily_bonus_next_date", DateTime.Now.Date.AddDays(1).Ticks.ToString() };
		// The result is one flat key, value, key, value list in this order: the tutorial pairs,
		// the bonus pair, then the caller's pairs.
		return GameRun.Save(GameRun.TutorialsDone().Concat(bonusTaken).Concat(keyValues).ToArray());
	}

	// What the game printed from the first echo of the command through the screen printed next.
	internal static string Step(string run, string command)
	{
		// Only the first echo of the command counts, so a repeated command such as "key Escape" is
		// checked at its first use.
		int at = run.IndexOf("> " + command + "\n", StringComparison.Ordinal);
		// The search starts just past the '>' of the first "> screen" after the command, so it
		// finds the next echoed command and the slice keeps all that screen printed; in "> click
		// a\n…\n> screen\n[UIX]\n> key b\n", Step(run, "click a") stops just before "\n> key b".
		int end = run.IndexOf("\n> ", run.IndexOf("> screen\n", at, StringComparison.Ordinal) + 1, StringComparison.Ordinal);
		// With no later command, end is -1 and the slice runs to the end of the transcript.
		return run.Substring(at, (end < 0 ? run.Length : end) - at);
	}

	[Fact]
	public void NewSaveButtonsOpenTheirScreensOrTipsAndEscapeGoesBackButNotOnTheDailyBonus()
	{
		// A new save opens with the daily bonus over the menu, so the first Escape is pressed
		// while it shows; the seconds commands let game time pass between steps.
		string run = GameRun.Play(GameRun.NewSave(), "seconds 3", "key Escape", "screen", "click btcancel", "screen",
			"click btStoryMode", "seconds 1", "screen", "key Escape", "seconds 1", "screen",
			"click btEndlessMode", "screen", "click btRanking", "screen", "click btgrenade", "screen", "seconds 3", "click btlandmine", "screen",
			"click btnStore", "seconds 1", "screen", "click UIHeadGetter/btBack", "seconds 1", "click btstoredown", "seconds 1", "screen",
			"key Escape", "seconds 1", "click btSetting", "seconds 1", "screen", "key Escape", "seconds 1", "screen");
		// The first Escape leaves the daily bonus on screen.
		Assert.Contains("[UIDailyBonus]", Step(run, "key Escape"));
		Assert.DoesNotContain("btmoregame", Step(run, "click btcancel"));
		Assert.Contains("[UIChapter]", Step(run, "click btStoryMode"));
		// With no mission unlocked, endless mode, the ranking and both item buttons print a tip
		// instead of opening their screens.
		Assert.Contains("完成第二个任务解锁无尽模式", Step(run, "click btEndlessMode"));
		Assert.Contains("解锁无尽模式才可显示排行榜数据哦！", Step(run, "click btRanking"));
		Assert.Contains("完成第一个任务才可以购买道具哦!", Step(run, "click btgrenade"));
		Assert.Contains("完成第一个任务才可以购买道具哦!", Step(run, "click btlandmine"));
		Assert.Contains("[UIStore]", Step(run, "click btnStore"));
		// btstoredown is clicked after leaving the store through the head bar's back button, so
		// the store opens a second time from another button.
		Assert.Contains("[UIStore]", Step(run, "click btstoredown"));
		Assert.Contains("[UISetting]", Step(run, "click btSetting"));
		// The final Escape returns to the main menu, whose first three labels read "0", "1", "1"
		// on this save.
		Assert.Contains("[UIMainMenu]\n  labels: \"0\" \"1\" \"1\"\n  buttons: btgrenade,", GameRun.After(run, "key Escape"));
		// Endless stays locked for the whole run, so the mode screen appears nowhere in the
		// transcript.
		Assert.DoesNotContain("[UIGameMode]", run);
	}

	[Fact]
	public void UnlockedSaveOpensTheModeScreenTheItemStoreAndTheOfferWithItsCountdown()
	{
		// unlocked_mission 2 opens endless mode and the items, and an offer end one hour ahead
		// makes the countdown and its button appear.
		string save = Save("unlocked_mission", 2, "limited_time_offer_end", DateTime.Now.AddHours(1).Ticks.ToString());
		string run = GameRun.Play(save, "seconds 3", "screen", "click btTimeLimitedOffer", "seconds 1", "screen", "click btCancel", "seconds 1",
			"click btgrenade", "seconds 1", "screen", "key Escape", "seconds 1", "click btlandmine", "seconds 1", "screen", "key Escape", "seconds 1",
			"click btEndlessMode", "seconds 1", "screen");
		// About three seconds after the start the countdown reads 00:59 and some seconds, so the
		// expression takes any two digits for the seconds.
		Assert.Matches("\\[UIMainMenu\\]\n  labels: \"0\" \"1\" \"1\" \"00:59:\\d\\d\"\n.*btTimeLimitedOffer", run);
		Assert.Contains("[UILimitedTimeOfferDialog]", Step(run, "click btTimeLimitedOffer"));
		Assert.Contains("[UIItemStoreDialog]", Step(run, "click btgrenade"));
		Assert.Contains("[UIItemStoreDialog]", Step(run, "click btlandmine"));
		Assert.Contains("[UIGameMode]", Step(run, "click btEndlessMode"));
	}

	[Fact]
	public void RankingAsksForANameRefusesBadOnesWithTheirTipAndKeepsATypedNameAfterARestart()
	{
		// With endless unlocked, btRanking asks for a name instead of printing the locked tip.
		string save = Save("unlocked_mission", 2);
		// Each name is typed into InputName and confirmed with btnok, and then the screen is
		// dumped; only the last name is valid.
		string run = GameRun.Play(save, "seconds 3", "click btRanking", "screen", "type InputName SuperAdmin", "click btnok", "screen",
			"type InputName a b", "click btnok", "screen", "type InputName", "click btnok", "screen",
			"type InputName abcdefghijklm", "click btnok", "screen", "type InputName ab!!", "click btnok", "screen",
			"type InputName 一二三四五六七", "click btnok", "screen", "type InputName 车神小王", "click btnok", "seconds 1", "screen");
		Assert.Contains("\"请输入名字\"", Step(run, "click btRanking"));
		string refused = "请输入合法的名称,字母、数字、下划线或汉字";
		Assert.Contains(refused, Step(run, "type InputName SuperAdmin"));
		// A name with a space is not kept in the input, and the empty name further down is not
		// kept either.
		Assert.DoesNotContain("InputName=\"a b\"", Step(run, "type InputName a b"));
		// Thirteen Latin letters and seven Han characters both go over the limit and get the
		// length tip, while "ab!!" gets the same tip as SuperAdmin.
		Assert.Contains("名称长度不能超过12个字符或6个汉字", Step(run, "type InputName abcdefghijklm"));
		Assert.Contains(refused, Step(run, "type InputName ab!!"));
		Assert.Contains("名称长度不能超过12个字符或6个汉字", Step(run, "type InputName 一二三四五六七"));
		Assert.DoesNotContain("InputName=\"\"", Step(run, "type InputName"));
		// Nothing before the valid name's command shows the ranking screen.
		Assert.DoesNotContain("[UIRanking]", run.Substring(0, run.IndexOf("> type InputName 车神小王")));
		Assert.Contains("\"车神小王\"", Step(run, "type InputName 车神小王"));
		// A second run on the same save file goes straight to the ranking and shows the name, so
		// the name was written to the save.
		string again = GameRun.Play(save, "seconds 3", "click btRanking", "seconds 1", "screen");
		Assert.Contains("[UIRanking]", again);
		Assert.Contains("\"车神小王\"", again);
	}

	[Fact]
	public void GiftBagsOpenTheirPageAndBuyingGrantsNothingSinceBillingNeverAnswersPaid()
	{
		// The save starts with 500 coins; after both bags are bought, the restart below still
		// shows 500 and the gold bag button.
		string save = Save("money", 500);
		string run = GameRun.Play(save, "seconds 3", "click btcrazybag", "screen", "click CrazyBuybtn", "seconds 1", "key Escape", "screen",
			"click btgoldbag", "screen", "click GoldBuybtn", "seconds 1", "click Colsebtn", "screen");
		Assert.Contains("劲爆大礼包", Step(run, "click btcrazybag"));
		// Escape closes the crazy bag page, and Colsebtn closes the gold one.
		Assert.DoesNotContain("CrazyBuybtn", Step(run, "key Escape"));
		Assert.Contains("黄金大礼包", Step(run, "click btgoldbag"));
		Assert.DoesNotContain("GoldBuybtn", Step(run, "click Colsebtn"));
		string again = GameRun.Play(save, "seconds 3", "screen");
		Assert.Contains("[UIMainMenu]\n  labels: \"500\" \"1\" \"1\"", again);
		Assert.Contains("btgoldbag", again);
	}

	[Fact]
	public void BackFromAFullScreenOpenedOverADialogShowsTheDialogOverItsScreenAgainThenEachScreenBelow()
	{
		// Story mode, then the item store dialog from the head bar, then the full store from that
		// dialog; the first Escape leaves the store.
		string run = GameRun.Play(Save("unlocked_mission", 2), "seconds 3", "click btStoryMode", "seconds 1", "click UIHeadGetter/btgrenade", "seconds 1",
			"click UIHeadGetter/btStore", "seconds 1", "key Escape", "seconds 1", "screen", "click btCancel", "seconds 1", "screen",
			"key Escape", "seconds 1", "screen");
		// After the first Escape the chapter screen is back with the dialog over it and its
		// mission buttons disabled, and the store is gone.
		string back = Step(run, "key Escape");
		Assert.Contains("[UIChapter]", back);
		Assert.Contains("chapterOne1/mission0 (disabled)", back);
		Assert.Contains("[UIItemStoreDialog]", back);
		Assert.DoesNotContain("[UIStore]", back);
		// Cancelling the dialog enables the mission button again, and the last Escape returns to
		// the main menu.
		string chapter = Step(run, "click btCancel");
		Assert.DoesNotContain("[UIItemStoreDialog]", chapter);
		Assert.Contains("chapterOne1/mission0, ", chapter);
		Assert.Contains("[UIMainMenu]", GameRun.After(run, "key Escape"));
	}

	static void Click(string path)
	{
		// GameObject.Find only finds active objects; when none matches, go is null and the test
		// fails with a NullReferenceException.
		GameObject go = GameObject.Find(path);
		// Press down, press up, then click, in the order a touch sends them; DontRequireReceiver
		// lets objects without a handler ignore a message.
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		// One frame lets the handlers' effects show before the caller checks them.
		Host.RunFrame();
	}

	static void Menu(string save)
	{
		// Static game state outlives a test, so these fields are reset to a main menu start before
		// the scene loads.
		Platform.hasShowDailyBonus = true;
		GameData.unlockedMission = 0;
		GameController.mainMenuOutMode = MenuModel.MAIN_MENU;
		GameController.nextLevel = 1;
		Fresh.Scene(0, save);
		// Three seconds let the menu come up, the same wait the scripted runs begin with.
		Host.RunSeconds(3);
	}

	[Fact]
	public void APaidGoldBagGrantsItsGiftAndHidesItsButtonAlsoAfterARestart()
	{
		string save = Save();
		Menu(save);
		// Money starts at 0, so after the purchase the gift's 300000 is the whole balance.
		GameData.money = 0;
		Click("btgoldbag");
		Click("GoldBuybtn");
		// A result of "0" is sent to the gift page as the paid answer.
		UIMainMenu.instance.giftbagpage.SendMessage("payResult", "{\"result\": \"0\"}");
		Host.RunFrame();
		Assert.Equal(300000, GameData.money);
		Assert.False(UIMainMenu.instance.giftbagpage.gameObject.activeSelf);
		Assert.False(UIMainMenu.instance.uiGetter.btgoldbag.activeSelf);
		// The restart reads the same save file, so the money and the hidden button were written to
		// it.
		string again = GameRun.Play(save, "seconds 3", "screen");
		Assert.Contains("[UIMainMenu]\n  labels: \"300000\"", again);
		Assert.DoesNotContain("btgoldbag", again);
	}

	[Fact]
	public void EscapeOnTheMainMenuShowsTheExitGiftOrTheExitTipsAsThePlatformFlagsSay()
	{
		Menu(GameRun.NewSave());
		GameObject tips = MonoInstance<GameMenuController>.instance.uiGameExit;
		GameObject gift = MonoInstance<GameMenuController>.instance.ExitGift;
		// With isHaveExit set, Escape opens neither the gift nor the tips.
		GameData.isHaveExit = true;
		Host.PressKey(KeyCode.Escape);
		Host.RunSeconds(0.1f);
		Assert.False(tips.activeSelf || gift.activeSelf);
		GameData.isHaveExit = false;
		// With isHaveExit cleared and BInterface set, Escape opens the exit gift first.
		GameData.BInterface = true;
		Host.PressKey(KeyCode.Escape);
		Host.RunSeconds(0.1f);
		Assert.True(gift.activeSelf);
		// BInterface is cleared before the gift is closed; closing it then shows the exit tips.
		GameData.BInterface = false;
		Click("Colsebtn");
		Assert.False(gift.activeSelf);
		Assert.True(tips.activeSelf);
		Click("btNo");
		Assert.False(tips.activeSelf);
		// With BInterface cleared, a later Escape opens the tips directly, and btYes asks the host
		// to quit.
		Host.PressKey(KeyCode.Escape);
		Host.RunSeconds(0.1f);
		Assert.True(tips.activeSelf);
		Click("btYes");
		Assert.True(Host.QuitRequested);
		// Restores the static flag that was set at the start, so the false value does not carry
		// into later tests.
		GameData.isHaveExit = true;
	}
}
