using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// The small components, each created on an object as a scene would and given frames and input.
/// </summary>
public class ComponentTests
{
	static void Click(Vector3 screenPoint)
	{
		Host.SetMouse(screenPoint, true);
		Host.RunFrame();
		Host.SetMouse(screenPoint, false);
		Host.RunFrame();
	}

	[Fact]
	public void InventoryExampleEquipsOnStartReplacesOnClickAndSwapsBetweenSlots()
	{
		Host.Reset();
		InvDatabase db = new GameObject("Database").AddComponent<InvDatabase>();
		GameObject swordModel = new GameObject("SwordModel", typeof(MeshRenderer));
		db.items.Add(new InvBaseItem { id16 = 0, name = "Sword", slot = InvBaseItem.Slot.Weapon, attachment = swordModel, color = Color.red });
		GameObject hero = new GameObject("Hero");
		GameObject hand = new GameObject("Hand");
		hand.transform.parent = hero.transform;
		hand.AddComponent<InvAttachmentPoint>().slot = InvBaseItem.Slot.Weapon;
		hero.AddComponent<EquipItems>().itemIDs = new[] { 0 };
		Host.RunFrame();
		InvEquipment equipment = hero.GetComponent<InvEquipment>();
		InvGameItem first = equipment.GetItem(InvBaseItem.Slot.Weapon);
		Assert.Equal("Sword", first.baseItem.name);
		Assert.Null(hero.GetComponent<EquipItems>());
		Assert.Equal(Color.red, hand.transform.GetChild(0).GetComponent<Renderer>().material.color);

		GameObject button = new GameObject("EquipRandom");
		button.AddComponent<EquipRandomItem>().equipment = equipment;
		button.SendMessage("OnClick");
		InvGameItem picked = equipment.GetItem(InvBaseItem.Slot.Weapon);
		Assert.NotSame(first, picked);

		UIEquipmentSlot weaponSlot = new GameObject("WeaponSlot").AddComponent<UIEquipmentSlot>();
		weaponSlot.equipment = equipment;
		weaponSlot.slot = InvBaseItem.Slot.Weapon;
		weaponSlot.label = new GameObject("Label").AddComponent<UILabel>();
		UIItemStorage storage = new GameObject("Storage").AddComponent<UIItemStorage>();
		storage.template = new GameObject("SlotTemplate", typeof(UIStorageSlot));
		storage.maxItemCount = 2;
		storage.maxRows = 1;
		storage.maxColumns = 2;
		Host.RunFrame();
		Assert.Equal(picked.name, weaponSlot.label.text);
		weaponSlot.SendMessage("OnClick");
		storage.transform.GetChild(1).SendMessage("OnClick");
		Host.RunFrame();
		Assert.Null(equipment.GetItem(InvBaseItem.Slot.Weapon));
		Assert.Same(picked, storage.GetItem(1));
		Assert.Equal(0, hand.transform.childCount);
	}

	[Fact]
	public void LightmapReadersShowTheSceneLightmapsAndPacksPutBackWhatTheyCaptured()
	{
		Host.Reset();
		Texture2D day = new Texture2D(4, 4), night = new Texture2D(4, 4);
		MeshRenderer road = new GameObject("Road").AddComponent<MeshRenderer>();
		LightmapPack dayPack = new GameObject("Day").AddComponent<LightmapPack>();
		LightmapPack nightPack = new GameObject("Night").AddComponent<LightmapPack>();
		dayPack.renders = nightPack.renders = new Renderer[] { road };
		LightmapSettings.lightmaps = new[] { new LightmapData { lightmapFar = day, lightmapNear = day } };
		road.lightmapIndex = 0;
		road.lightmapTilingOffset = new Vector4(0.5f, 0.5f, 0f, 0f);
		LightMapRender reader = road.gameObject.AddComponent<LightMapRender>();
		LightmapTest inspector = road.gameObject.AddComponent<LightmapTest>();
		Host.RunFrame();
		Assert.Same(day, reader.lightmap);
		Assert.Equal(new[] { day }, inspector.lightMapTexs);
		inspector.setNullScaleTex = true;
		Host.RunFrame();
		Assert.Null(inspector.lightMapScaleTexs[0]);

		dayPack.getCurrentLightmapData();
		LightmapSettings.lightmaps = new[] { new LightmapData { lightmapFar = day }, new LightmapData { lightmapFar = night } };
		road.lightmapIndex = 1;
		road.lightmapTilingOffset = new Vector4(1f, 1f, 0.25f, 0f);
		nightPack.getCurrentLightmapData();
		dayPack.setToThisLightmap();
		Assert.Same(day, LightmapSettings.lightmaps.Single().lightmapFar);
		Assert.Equal(0, road.lightmapIndex);
		Assert.Equal(new Vector4(0.5f, 0.5f, 0f, 0f), road.lightmapTilingOffset);
		nightPack.setToThisLightmap();
		Assert.Equal(2, LightmapSettings.lightmaps.Length);
		Assert.Same(night, LightmapSettings.lightmaps[1].lightmapFar);
		Assert.Equal(1, road.lightmapIndex);
		Assert.Equal(new Vector4(1f, 1f, 0.25f, 0f), road.lightmapTilingOffset);
		LightmapSettings.lightmaps = new LightmapData[0];
	}

	[Fact]
	public void RotateTurnsEachFrameAndTheSpriteAnimationStepsThroughItsFramesInOrder()
	{
		Host.Reset();
		Rotate spinner = new GameObject("Spinner").AddComponent<Rotate>();
		spinner.curVec = new Vector3(0f, 90f, 0f);
		UIAtlas atlas = new GameObject("Atlas").AddComponent<UIAtlas>();
		foreach (string name in new[] { "Run10", "Idle", "Run9", "Run1" }) atlas.spriteList.Add(new UISpriteData { name = name });
		UISprite sprite = new GameObject("Runner").AddComponent<UISprite>();
		sprite.atlas = atlas;
		UISpriteAnimationFixed animation = sprite.gameObject.AddComponent<UISpriteAnimationFixed>();
		animation.mPrefix = "Run";
		animation.mFPS = 10;
		animation.showNow = true;
		List<string> shown = new List<string>();
		for (int i = 0; i < 3; i++)
		{
			Host.RunFrame(0.15f);
			shown.Add(sprite.spriteName);
		}
		Assert.Equal(new[] { "Run1", "Run9", "Run10" }, shown);
		Assert.Equal(40.5f, spinner.transform.eulerAngles.y, 0.01f);
	}

	[Fact]
	public void LightRayDimsItsFlareAsTheCameraTurnsAwayOrTilts()
	{
		Host.Reset();
		GameObject camera = new GameObject("Camera", typeof(Camera));
		LightRay ray = new GameObject("Sun").AddComponent<LightRay>();
		ray.flare = ray.gameObject.AddComponent<LensFlare>();
		camera.transform.rotation = Quaternion.Euler(0f, -35f, 0f);
		Host.RunFrame();
		Assert.Equal(2f / 3f, ray.flare.brightness, 0.01f);
		camera.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
		Host.RunFrame();
		Assert.Equal(0f, ray.flare.brightness);
		camera.transform.rotation = Quaternion.Euler(22.5f, -40f, 0f);
		Host.RunFrame();
		Assert.Equal(0.357f, ray.flare.brightness, 0.01f);
	}

	[Fact]
	public void GranuleHideSwapsInItsShaderFadesAndPutsTheMaterialBackWhenDisabled()
	{
		Host.Reset();
		GameObject body = new GameObject("Body");
		body.SetActive(false);
		SkinnedMeshRenderer skin = body.AddComponent<SkinnedMeshRenderer>();
		Material original = new Material(Shader.Find("Diffuse"));
		original.mainTexture = new Texture2D(2, 2);
		skin.sharedMaterial = original;
		GranuleHide hide = body.AddComponent<GranuleHide>();
		hide.granuleShader = Shader.Find("Granule");
		hide.granuleTexture = new Texture2D(2, 2);
		body.SetActive(true);
		Material granule = skin.sharedMaterial;
		Assert.Same(hide.granuleShader, granule.shader);
		Assert.Same(original.mainTexture, granule.mainTexture);
		Assert.Same(hide.granuleTexture, granule.GetTexture("_MaskTex"));
		Host.RunFrame(0.25f);
		Assert.Equal(0.75f, granule.color.a, 0.001f);
		body.SetActive(false);
		Assert.Same(original, skin.sharedMaterial);
	}

	[Fact]
	public void ExampleStartsAnalyticsAndItsButtonsReportLevels()
	{
		Host.Reset();
		Umeng.GA.Events.Clear();
		new GameObject("Example").AddComponent<Example>();
		Host.RunFrame();
		Click(new Vector3(400f, Screen.height - 150f));
		Click(new Vector3(400f, Screen.height - 350f));
		Assert.Equal(new[] { "Start app key App Store", "SetLogEnabled True", "StartLevel your level name", "FinishLevel your level name" }, Umeng.GA.Events);
	}

	[Fact]
	public void ZombieVisibleFollowsWhetherTheCameraSeesTheBody()
	{
		Host.Reset();
		new GameObject("Camera", typeof(Camera)).transform.position = new Vector3(0f, 0f, -10f);
		Zombie zombie = new GameObject("Zombie").AddComponent<Zombie>();
		GameObject body = new GameObject("body", typeof(SkinnedMeshRenderer));
		body.transform.parent = zombie.transform;
		body.AddComponent<ZombieVisible>().zombie = zombie;
		Host.RunFrame();
		zombie.transform.position = new Vector3(0f, 0f, -20f);
		Host.RunFrame();
		Assert.False(zombie.isVisible);
		zombie.transform.position = new Vector3(2f, 0f, 5f);
		Host.RunFrame();
		Assert.True(zombie.isVisible);
	}

	[Fact]
	public void TestButtonScriptsHideAndToggleTheirTargetsOnClick()
	{
		Host.Reset();
		GameObject close = new GameObject("Close"), target = new GameObject("Target");
		GameObject panel = new GameObject("Panel");
		panel.SetActive(false);
		test1 closer = panel.AddComponent<test1>();
		closer.btn = close;
		closer.targer = target;
		panel.SetActive(true);
		Test toggler = new GameObject("Test").AddComponent<Test>();
		toggler.btn_story = new GameObject("Story");
		toggler.btn_endless = new GameObject("Endless");
		Host.RunFrame();
		close.SendMessage("OnClick");
		Assert.False(target.activeSelf);
		toggler.btn_story.SendMessage("OnClick");
		Assert.False(toggler.btn_endless.activeSelf);
		toggler.btn_story.SendMessage("OnClick");
		Assert.True(toggler.btn_endless.activeSelf);
	}

	[Fact]
	public void TestLogScriptsReportAwakeOrderAndTouchPhases()
	{
		Host.Reset();
		StringWriter log = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(log);
		try
		{
			GameObject go = new GameObject("AwakeOrder");
			go.AddComponent<TestAwakeOne>();
			go.AddComponent<TestAwakeTwo>();
			new GameObject("Touches").AddComponent<TouchTest>();
			Host.SetTouches(new Touch { fingerId = 2, phase = TouchPhase.Began });
			Host.RunFrame();
			Host.SetTouches(new Touch { fingerId = 2, phase = TouchPhase.Ended });
			Host.RunFrame();
		}
		finally
		{
			Console.SetOut(console);
		}
		string text = log.ToString();
		Assert.Contains("TestAwakeOne/////", text);
		Assert.Contains("TestAwakeTwo/////", text);
		Assert.Contains("****touch 2:Began.", text);
		Assert.Contains("****touch 2:Ended.", text);
	}

	[Fact]
	public void TestStartScriptsSpawnCloneAppendAndMeasureTurnSpeed()
	{
		Host.Reset();
		GameObject ball = new GameObject("Ball");
		testSetPosCtrl spawner = new GameObject("Spawner").AddComponent<testSetPosCtrl>();
		spawner.prefab = ball;
		spawner.createCount = 5;
		testTextAsset text = spawner.gameObject.AddComponent<testTextAsset>();
		text.s = "line";
		new GameObject("Updater").AddComponent<testUpdate>();
		GameObject wheel = new GameObject("Wheel", typeof(Rigidbody));
		testAngleAccelerate meter = wheel.AddComponent<testAngleAccelerate>();
		Host.LogEnabled = false;
		try
		{
			Host.RunFrame();
			Assert.Equal(0.2f, Time.timeScale);
			wheel.transform.eulerAngles = new Vector3(0f, 0f, 1f);
			Host.RunFrame(0.2f);
		}
		finally
		{
			Host.LogEnabled = true;
		}
		GameObject[] balls = Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).Where(g => g.name == "Ball(Clone)").ToArray();
		Assert.Equal(5, balls.Length);
		Assert.All(balls, b => Assert.True(Vector3.Distance(b.transform.position, Vector3.up * 20f) <= 3f));
		Assert.Equal("lineaaaaaaaaaaaaaaaa", text.s);
		Assert.Equal(1001, Object.FindObjectsOfType<testUpdate>().Length);
		Assert.Equal(250f, meter.speed, 0.5f);
	}

	[Fact]
	public void GameTextDesKeepsTheFirstCopyAcrossLoadsAndDropsLaterOnes()
	{
		Host.Reset();
		Host.SceneBuilder = null;
		GameTextDes texts = new GameObject("GameTextDes").AddComponent<GameTextDes>();
		GameObject again = new GameObject("GameTextDes", typeof(GameTextDes));
		Host.RunFrame();
		Assert.True(again == null);
		Application.LoadLevel(1);
		Host.RunFrame();
		Assert.True(texts != null);
		Assert.Same(texts, GameTextDes.Instance);
	}

	[Fact]
	public void UIHideOutSideTurnsOffWhatLeavesTheScreenAndBackOnWhenItReturns()
	{
		Host.Reset();
		GameObject button = new GameObject("Button");
		button.AddComponent<UISprite>().width = 80;
		UIButton uiButton = button.AddComponent<UIButton>();
		button.AddComponent<UIHideOutSide>();
		GameObject panel = new GameObject("Panel");
		GameObject picture = new GameObject("Picture", typeof(UISprite));
		picture.transform.parent = panel.transform;
		panel.AddComponent<UIHideOutSide>().mainChildTexture = picture;
		button.transform.position = picture.transform.position = new Vector3(2f, 0.5f, 0f);
		Host.RunFrame();
		Assert.False(uiButton.isEnabled);
		Assert.False(picture.activeSelf);
		Assert.True(panel.activeSelf);
		button.transform.position = picture.transform.position = new Vector3(0.5f, 0.5f, 0f);
		Host.RunFrame();
		Assert.True(uiButton.isEnabled);
		Assert.True(picture.activeSelf);
	}

	[Fact]
	public void GUITextureScalerFitsTheInsetDrawnFor1280x720ToTheScreen()
	{
		Host.Reset();
		GameObject icon = new GameObject("Icon");
		icon.SetActive(false);
		GUITexture texture = icon.AddComponent<GUITexture>();
		texture.pixelInset = new Rect(128f, 72f, 256f, 144f);
		icon.AddComponent<GUITextureScaler>();
		icon.SetActive(true);
		float sx = Screen.width / 1280f, sy = Screen.height / 720f;
		Assert.Equal(new Rect(128f * sx, 72f * sy, 256f * sx, 144f * sy), texture.pixelInset);
	}
}
