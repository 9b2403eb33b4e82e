/*
 * Checks the coin store, the item store, the limited offer, the gift bags and in-game purchases,
 * and gives helpers that SettingsTests also uses. Scripted runs check that coin purchases are
 * saved and that billing buttons leave money unchanged. The in-process tests load the menu or an
 * endless game, call a pay-result handler by reflection with one of three JSON answers, and check
 * what was granted. Endless changes static progress and returns a restore action, which its
 * callers run at the end.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The store, the item store and the limited offer. Billing never answers paid here; a payment
/// is reported only by calling a pay-result handler the way the billing SDK would.
/// </summary>
public class StoreTests
{
	/// <summary>
	/// The three answers differ only in their result field.
	/// </summary>
	const string Paid = "{\"result\":\"0\",\"customParams\":\"\"}";
	const string Failed = "{\"result\":\"1\",\"customParams\":\"\"}";
	const string Cancelled = "{\"result\":\"2\",\"customParams\":\"\"}";

	/// <summary>Writes keys into a save file as the game's PlayerPrefs would; the bonus is not due today.</summary>
	public static string Save(params object[] keyValues)
	{
		// The date pair comes first and the caller's pairs follow it.
		return GameRun.Save(new object[] { "daily_bonus_next_date", DateTime.Now.AddDays(1).Ticks.ToString() }.Concat(keyValues).ToArray());
	}

	/// <summary>What each `screen` printed, in order.</summary>
	public static string[] Screens(string run)
	{
		// Splits on the echo and drops the part before the first screen; each part runs up to the
		// next screen echo, so it may hold later command echoes, and a run with no screen gives an
		// empty array.
		string[] parts = run.Split("> screen\n");
		return parts[1..];
	}

	/// <summary>The main menu in this process, reached through the loading scene as the game starts.</summary>
	public static void Menu(string save = null)
	{
		GameController.nextLevel = 1;
		GameController.mainMenuOutMode = MenuModel.MAIN_MENU;
		GameData.BInterface = false;
		Fresh.Scene(0, save ?? Save());
		// Four seconds for the loading scene to pass on to the menu.
		Host.RunSeconds(4);
	}

	public static void Click(string name, float seconds)
	{
		GameObject go = GameObject.Find(name);
		// The object may not exist yet while a screen is being built, so up to 300 frames are run
		// looking for it; after that go stays null and the message call throws.
		for (int i = 0; go == null && i < 300; i++, go = GameObject.Find(name))
			Host.RunFrame();
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		Host.RunSeconds(seconds);
	}

	/// <summary>
	/// An endless game in this process, started from the menu through the carport; the returned
	/// call puts back the progress it unlocked, which later tests share.
	/// </summary>
	static Action Endless(string modeButton)
	{
		Menu();
		// A copy, because the loop below overwrites the elements in place; restore swaps the copy
		// back in.
		bool[] tutorials = (bool[])GameData.tutorialCompleteList.Clone();
		int unlocked = GameData.unlockedMission;
		// Endless needs mission 2 unlocked and the tutorials done, or the buttons print tips
		// instead of opening screens.
		GameData.unlockedMission = 2;
		for (int i = 0; i < GameData.tutorialCompleteList.Length; i++)
			GameData.tutorialCompleteList[i] = true;
		GameData.currentRocketType = 0;
		Click("btEndlessMode", 1);
		Click(modeButton, 1);
		Click("btPlay", 1);
		Click("btPlay", 1);
		// One of each item, so the revive grants below can be traced from 1 to 11.
		GameData.healthBags = GameData.landmines = GameData.handGrenades = 1;
		return () => { GameData.tutorialCompleteList = tutorials; GameData.unlockedMission = unlocked; };
	}

	public static void Call(object target, string method, string arg)
	{
		// Finds the method by name, public or not; a missing name gives null and a
		// NullReferenceException, and overloads give an AmbiguousMatchException.
		target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, new object[] { arg });
	}

	[Fact]
	public void CoinPacksAndOneKeyBuysGoToBillingAndLeaveMoneyAndLevelsAsTheyWere()
	{
		string save = Save("money", 3000);
		// Both coin packs and both one-key upgrades go to billing, and the screen must still show
		// 3000 coins.
		string run = GameRun.Play(save, "seconds 3", "click btnStore", "seconds 1",
			"click btBuy0", "click btBuy5", "click btupcar", "click btupweapon", "seconds 1", "screen");
		string shown = GameRun.After(run, "screen");
		Assert.Contains("[UIHead]\n  labels: \"3000\"", shown);
		Assert.Contains("\"x60000\" \"x100000\" \"x150000\" \"x250000\" \"x350000\" \"x500000\" \"一键升级武器\" \"一键升级车辆\"", shown);
		Assert.Contains("[UIMainMenu]\n  labels: \"3000\"", GameRun.Play(save, "seconds 3", "screen"));
		Host.Reset();
		Host.PlayerPrefsPath = save;
		// Read from the file: the car and gun levels and both one-key keys must add up to 0.
		Assert.Equal(0, PlayerPrefs.GetInt("car_level_0_0") + PlayerPrefs.GetInt("gun_level_0_0") + PlayerPrefs.GetInt("UPCAR") + PlayerPrefs.GetInt("UPWEAPON"));
	}

	[Fact]
	public void ItemStoreBuysWithCoinsKeepsBothAfterARestartAndOffersTheStoreWhenShort()
	{
		string save = Save("money", 40000, "unlocked_mission", 1);
		// The first grenade buy is paid in coins; the second finds too few coins and offers a paid
		// pack, and btOk on that dialog changes nothing.
		string run = GameRun.Play(save, "seconds 3", "click btgrenade", "seconds 1", "click btBuy0", "seconds 1", "screen",
			"click btBuy0", "seconds 1", "screen", "click btOk", "seconds 1", "screen");
		string[] shown = Screens(run);
		// 40000 - 36000 leaves 4000 coins, and the second label goes from 1 to 6.
		Assert.Contains("[UIMainMenu]\n  labels: \"4000\" \"6\" \"1\"", shown[0]);
		Assert.Contains("[UISureDialog]\n  labels: \"提示\" \"现金不足,是否花费6元购买60000现金,自动兑换9个手雷?\"", shown[1]);
		Assert.Contains("[UIMainMenu]\n  labels: \"4000\" \"6\" \"1\"", shown[2]);
		Assert.Contains("[UIMainMenu]\n  labels: \"4000\" \"6\" \"1\"", GameRun.Play(save, "seconds 3", "screen"));
	}

	[Fact]
	public void LimitedOfferSellsItsPacksForCoinsWhileItsTimeRemains()
	{
		string save = Save("money", 120000, "limited_time_offer_end", DateTime.Now.AddHours(2).Ticks.ToString());
		string run = GameRun.Play(save, "seconds 3", "click btTimeLimitedOffer", "seconds 1", "click btBuy2", "seconds 1", "screen",
			"click btBuy0", "seconds 1", "screen", "click UISureDialogGetter(Clone)/btCancel", "click UILimitedTimeOfferDialogGetter(Clone)/btCancel", "seconds 1");
		string bought = Screens(run)[0];
		// 120000 - 108000 leaves 12000 coins, and with about two hours left the countdown starts
		// at 01:5.
		Assert.Contains("[UILimitedTimeOfferDialog]\n  labels: \"12000\" \"01:5", bought);
		// The pack shows as bought, with both prices and its count of 75.
		Assert.Contains("\"Bought\" \"180000\" \"108000\" \"x75\"", bought);
		Assert.Contains("金币不足，是否前往商店？", Screens(run)[1]);
		// On restart the third label reads 76, one plus the 75, and the countdown is still
		// running.
		Assert.Contains("[UIMainMenu]\n  labels: \"12000\" \"1\" \"76\" \"01:5", GameRun.Play(save, "seconds 3", "screen"));
		Host.Reset();
		Host.PlayerPrefsPath = save;
		// Moves the offer's end one second into the past, directly in the save file.
		PlayerPrefs.SetString("limited_time_offer_end", DateTime.Now.AddSeconds(-1).Ticks.ToString());
		Host.Reset();
		string over = GameRun.Play(save, "seconds 3", "screen");
		// With the offer over, the label list ends after 76 and its button is gone.
		Assert.Contains("[UIMainMenu]\n  labels: \"12000\" \"1\" \"76\"\n", over);
		Assert.DoesNotContain("btTimeLimitedOffer", over);
	}

	[Fact]
	public void StorePayResultGrantsCoinsOrUpgradesOnlyWhenPaid()
	{
		Menu();
		// Copies of the level tables, put back at the end because this test maxes levels in static
		// state.
		int[,] cars = (int[,])GameData.carLevelList.Clone(), guns = (int[,])GameData.gunLevelList.Clone(), rockets = (int[,])GameData.rocketLevelList.Clone();
		GameData.money = 3000;
		GameController.carLevelList[0, 0] = 0;
		GameController.gunLevelList[0, 0] = 0;
		GameController.buyMoney(0);
		UIStore.instance.isDialog = false;
		UISwitcher.instance.changeUI(UIStore.instance);
		Host.RunSeconds(1);
		// _indexStore picks the pack the pay result applies to: 0 here, then 6 and 7 below.
		UIStore._indexStore = 0;
		Call(UIStore.instance, "payResult", Failed);
		Call(UIStore.instance, "payResult", Cancelled);
		Assert.Equal(3000, GameData.money);
		// Only the paid answer adds the 60000 pack, so 3000 + 60000 = 63000, which the store's
		// label shows too.
		Call(UIStore.instance, "payResult", Paid);
		Assert.Equal(63000, GameData.money);
		Assert.Equal("63000", UIStore.instance.uiGetter.txtMoney.text);
		UIStore._indexStore = 6;
		Call(UIStore.instance, "payResult", Cancelled);
		Assert.Equal(0, GameController.carLevelList[0, 0]);
		Call(UIStore.instance, "payResult", Paid);
		Assert.Equal(GameController.MAX_LV_ITEM, GameController.carLevelList[0, 0]);
		Assert.Equal("已购买", UIStore.instance.uiGetter.upcartext.text);
		UIStore._indexStore = 7;
		// payOnsuccess takes its own argument string and also writes the new gun level to
		// PlayerPrefs.
		Call(UIStore.instance, "payOnsuccess", "4");
		Assert.Equal(GameController.MAX_LV_ITEM, GameController.gunLevelList[0, 0]);
		Assert.Equal(GameController.MAX_LV_ITEM, PlayerPrefs.GetInt("gun_level_0_0"));
		GameData.carLevelList = cars;
		GameData.gunLevelList = guns;
		GameData.rocketLevelList = rockets;
		UIStore._indexStore = 0;
	}

	[Fact]
	public void GiftBagAndItemStorePayResultsGrantTheirPacksOnlyWhenPaid()
	{
		Menu();
		GameData.money = 0;
		GameData.landmines = 1;
		GameObject page = UIMainMenu.instance.giftbagpage.gameObject;
		page.SetActive(true);
		// isGold false picks the other bag; paid gives 200000 coins and 10 landmines (1 to 11) and
		// closes the page.
		GiftBagPage.isGold = false;
		Call(page.GetComponent<GiftBagPage>(), "payResult", Cancelled);
		Assert.Equal(0, GameData.money);
		Call(page.GetComponent<GiftBagPage>(), "payResult", Paid);
		Assert.Equal(200000, GameData.money);
		Assert.Equal(11, GameData.landmines);
		Assert.False(page.activeSelf);

		GameData.handGrenades = 1;
		UIItemStoreDialog.instance.mainpageshow(ItemType.HAND_GRENADE);
		Host.RunSeconds(1);
		// btnindex picks the pack; paid adds itemNumlist[1, 2] grenades and updates the main
		// menu's grenade label.
		UISureDialog.instance.btnindex = 2;
		Call(UIItemStoreDialog.instance, "payResult", Failed);
		Assert.Equal(1, GameData.handGrenades);
		Call(UIItemStoreDialog.instance, "payResult", Paid);
		Assert.Equal(1 + GameController.itemNumlist[1, 2], GameData.handGrenades);
		Assert.Equal(GameData.handGrenades.ToString(), UIMainMenu.instance.uiGetter.label_grenade.text);
		// Closes the item store dialog before the test ends.
		Click("UIItemStoreDialogGetter(Clone)/btCancel", 1);
	}

	[Fact]
	public void GunnerPayResultsReviveWithItemsAndRefillRocketsOnlyWhenPaid()
	{
		Action restore = Endless("btEndless_G");
		Call(GameStateController.instance, "payResult", Failed);
		Call(GameStateController.instance, "payResult", Cancelled);
		Assert.Equal(1, GameData.healthBags);
		Call(GameStateController.instance, "payResult", Paid);
		// Paid revives with 10 more of each item, 1 to 11.
		Assert.Equal(new[] { 11, 11, 11 }, new[] { GameData.healthBags, GameData.landmines, GameData.handGrenades });
		Emitter rocket = WeaponController.instance.greatWeaponEmitters[WeaponController.instance.indexGreatWeapon];
		FieldInfo remain = rocket.GetType().GetField("remainAmounts", BindingFlags.Instance | BindingFlags.NonPublic);
		// The private rocket count is set to 0 by reflection, and only the paid answer refills it
		// to 10.
		remain.SetValue(rocket, 0);
		Call(UIPlaying.instance, "payResult", Cancelled);
		Assert.Equal(0, remain.GetValue(rocket));
		Call(UIPlaying.instance, "payResult", Paid);
		Assert.Equal(10, remain.GetValue(rocket));
		restore();
	}

	[Fact]
	public void HighwayPayResultsReviveWithItemsAndSpeedUpOnlyWhenPaid()
	{
		Action restore = Endless("btEndless_H");
		H_GameStateController game = H_GameStateController.instance;
		Call(game, "payResult", Failed);
		Assert.Equal(1, GameData.healthBags);
		Call(game, "payResult", Paid);
		Assert.Equal(new[] { 11, 11, 11 }, new[] { GameData.healthBags, GameData.landmines, GameData.handGrenades });
		int speedUps = game.buySpeedUpCount;
		// The speed-up purchase answers through payResults, a separate handler, and only the paid
		// answer adds one.
		Call(game, "payResults", Cancelled);
		Assert.Equal(speedUps, game.buySpeedUpCount);
		Call(game, "payResults", Paid);
		Assert.Equal(speedUps + 1, game.buySpeedUpCount);
		restore();
	}
}
