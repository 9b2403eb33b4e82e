using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// The gunner mission (scenes 4-7) and endless gunner, played from the menu with typed commands.
/// Where the zombies come from is random; a test that aims first plays the same start on a copy of
/// its save to see where they are (the run repeats itself with the same save and seed).
/// </summary>
public class GunnerTests
{
	// A save with the tutorials done, so a run goes straight from the menu to the fight.
	static string Save(int money = 100000, int items = 5, int rocketType = 0, int rocketLevel = 0, int unlockedMission = 0)
	{
		var keys = GameRun.TutorialsDone().Concat(new object[] { "money", money, "health_bags", items, "hand_grenades", items, "landmins", items,
			"current_rocket_type", rocketType, "unlocked_mission", unlockedMission }).ToList();
		for (int i = 0; i < 8; i++) keys.AddRange(new object[] { "rocket_level_" + rocketType + "_" + i, rocketLevel });
		return GameRun.Save(keys.ToArray());
	}

	static readonly string[] ToPrepare = { "seconds 3", "click btcancel", "seconds 1", "click btStoryMode", "seconds 2", "click chapterOne1/mission0", "seconds 3", "click btPlay", "seconds 4" };

	// From the menu into the fight of mission 1, then the given commands.
	static string Mission(string save, params string[] commands)
	{
		return GameRun.Play(save, ToPrepare.Concat(new[] { "click btPlay", "seconds 1" }).Concat(commands).ToArray());
	}

	// The yaw from the car to the nearest zombie between minDistance and maxDistance metres away, and
	// the view's yaw, after the given commands (on a copy of the save; the real run repeats them).
	static float[] Look(string save, float minDistance, float maxDistance, params string[] commands)
	{
		string copy = GameRun.NewSave();
		File.Copy(save, copy);
		string o = Mission(copy, commands.Concat(Finds).ToArray());
		Vector2 nearest = Regex.Matches(o, @"Zombie_L\d at \(([-0-9.]+), [-0-9.]+, ([-0-9.]+)\)")
			.Select(m => new Vector2(F(m.Groups[1].Value), F(m.Groups[2].Value)))
			.Where(p => p.magnitude > minDistance && p.magnitude < maxDistance).OrderBy(p => p.magnitude).First();
		return new[] { Mathf.Atan2(nearest.x, nearest.y) * Mathf.Rad2Deg, F(Regex.Match(o, @"Main Camera at .* facing \([-0-9.]+, ([-0-9.]+),").Groups[1].Value) };
	}

	static readonly string[] Finds = { "find Zombie_", "find Main Camera" };

	// A drag slow enough not to count as a flick (800 pixels turn the view 180 degrees).
	static string Turn(float[] look, bool toSide = false)
	{
		float to = toSide ? Mathf.Round(look[0] / 90) * 90 : look[0];
		float d = Mathf.Repeat(to - look[1] + 180, 360) - 180;
		return "drag 400 240 " + Mathf.RoundToInt(400 + d / 180 * 800) + " 240 " + Mathf.Max(10, Mathf.CeilToInt(Mathf.Abs(d) / 4));
	}

	static float F(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	// What each `screen` printed, in order.
	static string[] Screens(string transcript)
	{
		return transcript.Split("> screen").Skip(1).Select(s => s.Split("\n> ")[0]).ToArray();
	}

	static float Bar(string screen, string name)
	{
		return F(Regex.Match(screen, name + "=([0-9.]+)").Groups[1].Value);
	}

	// The playing screen's labels: wave, kills, health bags, hand grenades, landmines.
	static string[] Hud(string screen)
	{
		string labels = Regex.Match(screen, @"\[UIPlaying\]\n  labels: (.*)").Groups[1].Value;
		return Regex.Matches(labels, "\"([^\"]*)\"").Select(m => m.Groups[1].Value).Where(l => l != "机枪击杀").ToArray();
	}

	[Fact]
	public void CarportPlayShowsTheTasksAndTheWavesZombiesWearDownTheCar()
	{
		string[] s = Screens(GameRun.Play(Save(), ToPrepare.Concat(new[] { "screen", "click btPlay", "seconds 1", "screen", "seconds 60", "find Zombie_", "screen" }).ToArray()));
		Assert.Contains("[UIPrepare]\n  labels: \"当前任务\" \"无僵尸自爆\" \"机枪击杀\" \"4\" \"开始\"", s[0]);
		Assert.Equal(new[] { "当前波数1/2", "0", "x5", "x5", "x5" }, Hud(s[1]));
		Assert.Equal(1f, Bar(s[1], "imgHealthProgress"));
		Assert.Equal(1f, Bar(s[1], "imgAmmoProgress"));
		Assert.InRange(Bar(s[2], "imgHealthProgress"), 0.5f, 0.95f);
	}

	[Fact]
	public void TheViewTurnsByDragAndTheGunKillsEmptiesTheMagazineAndReloads()
	{
		string save = Save();
		float[] look = Look(save, 0, 8, "seconds 40");
		string o = Mission(save, "seconds 40", Finds[0], Finds[1], Turn(look), "seconds 1", "find Main Camera", "hold btFire 2", "screen", "click btReload", "seconds 3", "screen");
		float yaw = F(Regex.Matches(o, @"Main Camera at .* facing \([-0-9.]+, ([-0-9.]+),")[1].Groups[1].Value);
		Assert.InRange(Mathf.Abs(Mathf.DeltaAngle(yaw, look[0])), 0, 1);
		string[] s = Screens(o);
		Assert.NotEqual("0", Hud(s[0])[1]);
		Assert.InRange(Bar(s[0], "imgAmmoProgress"), 0.3f, 0.7f);
		Assert.Equal(1f, Bar(s[1], "imgAmmoProgress"));
	}

	[Fact]
	public void AFlickTurnsToTheNextAllowedSideASlowDragAims()
	{
		// mission 1 allows two sides next to each other: flicks stop at either end
		string flickLeft = "drag 400 240 300 240 3", flickRight = "drag 300 240 400 240 3";
		string o = Mission(Save(), "find Main Camera", flickLeft, "seconds 1", flickLeft, "seconds 1", flickLeft, "seconds 1", "find Main Camera",
			flickRight, "seconds 1", flickRight, "seconds 1", flickRight, "seconds 1", "find Main Camera", "drag 400 240 380 240", "seconds 1", "find Main Camera");
		float[] yaw = Regex.Matches(o, @"Main Camera at .* facing \([-0-9.]+, ([-0-9.]+),").Select(m => F(m.Groups[1].Value)).ToArray();
		Assert.Equal(90f, Mathf.Repeat(yaw[2] - yaw[1], 360));
		Assert.Contains(yaw[0], new[] { yaw[1], yaw[2] });
		Assert.Equal(0f, yaw[1] % 90);
		Assert.Equal(-4.5f, Mathf.DeltaAngle(yaw[2], yaw[3]), 2);
	}

	[Fact]
	public void TheGreatWeaponsFireTheirOwnAmmo()
	{
		string save = Save();
		string[] s = Screens(Mission(save, "seconds 40", Finds[0], Finds[1], Turn(Look(save, 0, 8, "seconds 40")), "click btRocket",
			"click btFire", "seconds 1.5", "click btFire", "seconds 1.5", "click btFire", "seconds 1", "screen", "click btGun", "screen"));
		Assert.NotEqual("0", Hud(s[0])[1]);
		Assert.Equal(0.7f, Bar(s[0], "imgAmmoProgress"));
		Assert.Equal(1f, Bar(s[1], "imgAmmoProgress"));

		// the laser burns while the button is held, from a magazine of seconds
		save = Save(rocketType: 3);
		s = Screens(Mission(save, "seconds 40", Finds[0], Finds[1], Turn(Look(save, 0, 8, "seconds 40")), "click btRocket", "screen", "hold btFire 2", "screen"));
		Assert.Equal(1f, Bar(s[0], "imgAmmo2Progress"));
		Assert.InRange(Bar(s[1], "imgAmmo2Progress"), 0.4f, 0.8f);
		Assert.NotEqual("0", Hud(s[1])[1]);
	}

	[Fact]
	public void ItemsAreUsedTheirCountsFallAndSurviveARestart()
	{
		// the mine is set on the way of the zombies coming in; zombies may drop items, so counts are
		// compared with the screen just before
		string save = Save();
		float[] look = Look(save, 16, 100, "seconds 12");
		string[] s = Screens(Mission(save, "click btHealthBag", "seconds 11", Finds[0], Finds[1], Turn(look, true), "screen", "click btLandmine", "screen",
			"seconds 40", "screen", "click btHealthBag", "screen", "click btHandGrenade", "screen", "click btPause", "click btQuit", "seconds 4"));
		// an undamaged car takes no health bag
		Assert.Equal(new[] { "x5", "x5", "x5" }, Hud(s[0]).Skip(2));
		Assert.Equal("x4", Hud(s[1])[4]);
		Assert.NotEqual("0", Hud(s[2])[1]);
		Assert.True(Bar(s[2], "imgHealthProgress") < 1f);
		Assert.Equal(Count(s[2], 2) - 1, Count(s[3], 2));
		Assert.Equal(1f, Bar(s[3], "imgHealthProgress"));
		Assert.Equal(Count(s[3], 3) - 1, Count(s[4], 3));
		Assert.Contains("[UIMainMenu]\n  labels: \"100000\" \"" + Count(s[4], 3) + "\" \"" + Count(s[4], 4) + "\"", GameRun.Play(save, "seconds 3", "screen"));
	}

	static int Count(string screen, int index)
	{
		return int.Parse(Hud(screen)[index].Substring(1));
	}

	[Fact]
	public void WithNoItemLeftItsButtonOpensTheItemStore()
	{
		string[] s = Screens(Mission(Save(items: 0), "click btHandGrenade", "screen", "click btCancel", "click btHealthBag", "screen"));
		Assert.Equal("+", Hud(s[0])[3]);
		Assert.Contains("[UIItemStoreDialog]", s[0]);
		Assert.Contains("paused", s[0]);
		Assert.Contains("[UIItemStoreDialog]", s[1]);
	}

	[Fact]
	public void PauseStopsTheGameAndOffersResumeAndQuit()
	{
		string[] s = Screens(Mission(Save(), "click btPause", "screen", "seconds 5", "click btResume", "screen", "key Escape", "screen", "click btQuit", "seconds 4", "screen"));
		Assert.Contains("t=14.2s, paused\n[UIPause]\n  labels: \"暂停\" \"继续\" \"重新开始\" \"退出\" \"设置\"", s[0]);
		Assert.Contains("t=14.2s\n[UIPlaying]", s[1]);
		Assert.Contains("[UIPause]", s[2]);
		Assert.Contains("scene 1 (1-mainMenu)", s[3]);
	}

	[Fact]
	public void ClearingTheLastWaveCompletesTheMission()
	{
		// the shock wave hits every wave zombie round the car once they stand at it
		string save = Save(rocketType: 4);
		string[] s = Screens(Mission(save, "click btRocket", "seconds 40", "click btFire", "seconds 3", "screen", "seconds 50", "click btFire", "seconds 5", "screen"));
		Assert.Equal("当前波数2/2", Hud(s[0])[0]);
		Assert.Contains("[UIGameComplete]\n  labels: \"任务完成\"", s[1]);
		Assert.DoesNotContain("[UIPlaying]", s[1]);
		Assert.DoesNotContain("\"100000\"", GameRun.Play(save, "seconds 3", "screen"));
	}

	[Fact]
	public void ADestroyedCarOffersSaveMeWhichTooFewCoinsCannotBuyAndDecliningFails()
	{
		string save = Save(money: 0);
		string[] s = Screens(Mission(save, "seconds 300", "screen", "click btOk", "seconds 2", "screen", "click btCancel", "seconds 2", "screen"));
		Assert.Contains("paused\n[UISureDialogGun]\n  labels: \"购买复活大礼包，立即复活并获得额外道具？\"", s[0]);
		// the offer is a purchase handed to billing, which never answers paid: the car stays dead
		Assert.Contains("paused\n[UISureDialogGun]", s[1]);
		Assert.DoesNotContain("[UIPlaying]", s[1]);
		Assert.Contains("[UIGameFailed]\n  labels: \"任务失败\"", s[2]);
		Assert.Contains("[UIMainMenu]\n  labels: \"0\"", GameRun.Play(save, "seconds 3", "screen"));
	}

	// The fight of mission 1 with its tutorials done and the given great weapon, in this process.
	static GameStateController Fight(int rocketType)
	{
		for (int i = 0; i < GameData.tutorialCompleteList.Length; i++) GameData.tutorialCompleteList[i] = true;
		GameController.gameMode = GameMode.CAREER;
		GameController.setCareerLevel(0);
		GameController.isDirectToOver = false;
		Fresh.Scene(0, GameRun.NewSave());
		GameController.rocketType = rocketType;
		Application.LoadLevel(4);
		Host.RunSeconds(4);
		GameStateController game = MonoInstance<GameStateController>.instance;
		game.startGame();
		Host.RunSeconds(1);
		return game;
	}

	[Fact]
	public void APaidSaveMeContinuesWithAFullCarAndTenOfEachItem()
	{
		GameData.healthBags = 1;
		GameStateController game = Fight(0);
		// pay handlers of scenes that earlier tests left behind would answer too
		typeof(CytarenSdk).GetField("OnPayScucess", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		MonoInstance<Car>.instance.onAttacked(5000, CarDirection.BACK);
		Host.RunSeconds(2);
		Assert.True(game.stateMachine.isInState(GameStateSaveMe.getInstance()));
		Assert.Equal(0f, Time.timeScale);

		CytarenSdk.Instance.OnPurchaseSuccess(GameController.payhaoxin[11, 0]);
		Host.RunFrame();
		Assert.True(game.stateMachine.isInState(GameStatePlaying.getInstance()));
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(MonoInstance<Car>.instance.property_health, MonoInstance<Car>.instance.healFlag);
		Assert.Equal(11, GameData.healthBags);
		Assert.Equal("x11", UIPlaying.instance.uiGetter.txtHealthBagNum.text);
	}

	[Fact]
	public void AmmoPickedUpWhileTheLaserReloadsLeavesFireOffUntilTheReloadRefillsTheMagazine()
	{
		Fight(3);
		UIPlayingGetter ui = UIPlaying.instance.uiGetter;
		ui.btRocket.SendMessage("OnClick");
		Host.RunFrame();
		LaserEmitter laser = (LaserEmitter)Object.FindObjectOfType(typeof(LaserEmitter));
		ui.btFire.SendMessage("OnPress", true);
		Host.RunSeconds(1);
		ui.btFire.SendMessage("OnPress", false);
		ui.btReload.SendMessage("OnClick");
		Host.RunFrame();
		Assert.Equal(EmitterState.LOADING, laser.state);
		// a zombie's ammo bonus arrives, then fire is pressed during the reload
		MonoInstance<WeaponController>.instance.addAmmo(1);
		ui.btFire.SendMessage("OnPress", true);
		Host.RunFrame();
		Assert.Equal(EmitterState.LOADING, laser.state);
		ui.btFire.SendMessage("OnPress", false);
		Host.RunSeconds(laser.loadingTime + 0.5f);
		Assert.Equal(EmitterState.NULL, laser.state);
		Assert.Equal(1f, ui.imgAmmo2Progress.fillAmount);
	}

	[Fact]
	public void EndlessGunnerRunsStageAfterStageUntilTheCarDies()
	{
		// endless mode opens once mission 2 is done; each of the stage's three waves is let come to
		// the car and blasted, a health bag every 10 s keeps the car going
		string save = Save(items: 30, rocketType: 4, rocketLevel: 5, unlockedMission: 2);
		var c = new List<string> { "seconds 3", "click btcancel", "seconds 1", "click btEndlessMode", "seconds 2", "click btEndless_G", "seconds 4", "click btPlay", "seconds 4", "click btPlay", "seconds 1", "click btRocket" };
		foreach (int n in new[] { 6, 7, 8 })
		{
			for (int i = 0; i < n; i++) c.AddRange(new[] { "seconds 10", "click btHealthBag" });
			c.AddRange(n == 6 ? new[] { "seconds 5", "click btFire" } : n == 7 ? new[] { "click btFire" } : new[] { "click btFire", "seconds 2.5", "click btFire", "seconds 2.5", "click btFire", "seconds 1", "screen" });
		}
		c.AddRange(new[] { "seconds 300", "screen", "click btCancel", "seconds 2", "screen" });
		string[] s = Screens(GameRun.Play(save, c.ToArray()));
		Assert.Equal("当前波数4", Hud(s[0])[0]);
		Assert.Contains("[UISureDialogGun]", s[1]);
		Assert.Contains("[UIGameFailed]\n  labels: \"任务失败\" \"最佳 4 波\" \"当前波数 4\"", s[2]);
		Assert.Contains("\"枪手模式\" \"最佳: 第 4 波\"", GameRun.Play(save, "seconds 3", "click btcancel", "seconds 1", "click btEndlessMode", "seconds 2", "screen"));
	}
}
