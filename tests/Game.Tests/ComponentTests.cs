/*
 * Tests single game scripts on the Host engine loop instead of through GameRun. Each test calls
 * Host.Reset, builds GameObjects and components by hand, and drives them with Host.RunFrame,
 * SendMessage("OnClick"), mouse or touch input and activation changes. It then checks fields,
 * materials, transforms or logs. Several tests build objects inactive, set up their components and
 * only then activate them, so Awake or OnEnable sees the fields set. Static state such as
 * LightmapSettings, the analytics event list and Console output is cleared or put back by the test
 * that uses it.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class ComponentTests
{
	static T Make<T>(string name) where T : Component
	{
		return new GameObject(name).AddComponent<T>();
	}

	[Fact]
	public void InventoryExampleEquipsOnStartReplacesOnClickAndSwapsBetweenSlots()
	{
		Host.Reset();
		// The database holds one weapon item, id 0, with a model and a red color, and EquipItems
		// on the hero asks for that id.
		InvDatabase db = Make<InvDatabase>("Database");
		db.items.Add(new InvBaseItem { id16 = 0, name = "Sword", slot = InvBaseItem.Slot.Weapon, attachment = new GameObject("SwordModel", typeof(MeshRenderer)), color = Color.red });
		GameObject hero = new GameObject("Hero");
		hero.AddComponent<InvAttachmentPoint>().slot = InvBaseItem.Slot.Weapon;
		hero.AddComponent<EquipItems>().itemIDs = new[] { 0 };
		// One frame lets EquipItems equip through an InvEquipment it adds and then remove itself.
		// The sword model is left under the hero, tinted red.
		Host.RunFrame();
		InvEquipment equipment = hero.GetComponent<InvEquipment>();
		InvGameItem first = equipment.GetItem(InvBaseItem.Slot.Weapon);
		Assert.Equal("Sword", first.baseItem.name);
		Assert.Null(hero.GetComponent<EquipItems>());
		Assert.Equal(Color.red, hero.transform.GetChild(0).GetComponent<Renderer>().material.color);
		GameObject button = new GameObject("EquipRandom");
		button.AddComponent<EquipRandomItem>().equipment = equipment;
		// NotSame compares references, so a fresh InvGameItem of the same base item would also
		// pass.
		button.SendMessage("OnClick");
		InvGameItem picked = equipment.GetItem(InvBaseItem.Slot.Weapon);
		Assert.NotSame(first, picked);
		UIEquipmentSlot weaponSlot = Make<UIEquipmentSlot>("WeaponSlot");
		weaponSlot.equipment = equipment;
		weaponSlot.slot = InvBaseItem.Slot.Weapon;
		weaponSlot.label = Make<UILabel>("Label");
		// Child 1 of storage, clicked below, only exists once a frame has let the storage build
		// its slots from the template.
		UIItemStorage storage = Make<UIItemStorage>("Storage");
		storage.template = new GameObject("SlotTemplate", typeof(UIStorageSlot));
		Host.RunFrame();
		Assert.Equal(picked.name, weaponSlot.label.text);
		// Clicking the equipment slot takes the weapon off, and clicking storage child 1 drops it
		// into storage slot 1. Unequipping also removes the model from the hero.
		weaponSlot.SendMessage("OnClick");
		storage.transform.GetChild(1).SendMessage("OnClick");
		Host.RunFrame();
		Assert.Null(equipment.GetItem(InvBaseItem.Slot.Weapon));
		Assert.Same(picked, storage.GetItem(1));
		Assert.Equal(0, hero.transform.childCount);
	}

	[Fact]
	public void LightmapReadersShowTheSceneLightmapsAndPacksPutBackWhatTheyCaptured()
	{
		Host.Reset();
		Texture2D day = new Texture2D(4, 4), night = new Texture2D(4, 4);
		MeshRenderer road = Make<MeshRenderer>("Road");
		// Both packs point at the same road renderer, so each can later put back its own capture
		// of the renderer's lightmap index and tiling offset.
		LightmapPack dayPack = Make<LightmapPack>("Day"), nightPack = Make<LightmapPack>("Night");
		dayPack.renders = nightPack.renders = new Renderer[] { road };
		LightmapSettings.lightmaps = new[] { new LightmapData { lightmapFar = day, lightmapNear = day } };
		road.lightmapIndex = 0;
		road.lightmapTilingOffset = new Vector4(0.5f, 0.5f, 0f, 0f);
		LightMapRender reader = road.gameObject.AddComponent<LightMapRender>();
		LightmapTest inspector = road.gameObject.AddComponent<LightmapTest>();
		Host.RunFrame();
		Assert.Same(day, reader.lightmap);
		Assert.Equal(new[] { day }, inspector.lightMapTexs);
		// setNullScaleTex clears the inspector's scale textures and, as the check on
		// LightmapSettings shows, the lightmap's near texture too.
		inspector.setNullScaleTex = true;
		Host.RunFrame();
		Assert.Null(inspector.lightMapScaleTexs[0]);
		Assert.Null(LightmapSettings.lightmaps[0].lightmapNear);
		// dayPack captures the one-lightmap state with index 0 and offset (0.5, 0.5, 0, 0).
		// nightPack then captures two lightmaps with index 1 and offset (1, 1, 0.25, 0).
		dayPack.getCurrentLightmapData();
		LightmapSettings.lightmaps = new[] { new LightmapData { lightmapFar = day }, new LightmapData { lightmapFar = night } };
		road.lightmapIndex = 1;
		road.lightmapTilingOffset = new Vector4(1f, 1f, 0.25f, 0f);
		nightPack.getCurrentLightmapData();
		// Restoring day brings back the one-entry array together with the renderer's index and
		// offset, and restoring night swaps the two entries back in.
		dayPack.setToThisLightmap();
		Assert.Same(day, LightmapSettings.lightmaps.Single().lightmapFar);
		Assert.Equal(0, road.lightmapIndex);
		Assert.Equal(new Vector4(0.5f, 0.5f, 0f, 0f), road.lightmapTilingOffset);
		nightPack.setToThisLightmap();
		Assert.Same(night, LightmapSettings.lightmaps[1].lightmapFar);
		Assert.Equal(new Vector4(1f, 1f, 0.25f, 0f), road.lightmapTilingOffset);
		// LightmapSettings.lightmaps is static, so it is emptied for the tests that run after this
		// one.
		LightmapSettings.lightmaps = new LightmapData[0];
	}

	[Fact]
	public void RotateTurnsEachFrameAndTheSpriteAnimationStepsThroughItsFramesInOrder()
	{
		Host.Reset();
		Rotate spinner = Make<Rotate>("Spinner");
		spinner.curVec = new Vector3(0f, 90f, 0f);
		UIAtlas atlas = Make<UIAtlas>("Atlas");
		// Idle lacks the Run prefix and must be skipped, and the others are listed out of order so
		// the animation has to sort them.
		foreach (string name in new[] { "Run10", "Idle", "Run9", "Run1" }) atlas.spriteList.Add(new UISpriteData { name = name });
		UISprite sprite = Make<UISprite>("Runner");
		sprite.atlas = atlas;
		UISpriteAnimationFixed animation = sprite.gameObject.AddComponent<UISpriteAnimationFixed>();
		animation.mPrefix = "Run";
		animation.mFPS = 10;
		animation.showNow = true;
		string[] shown = new string[3];
		for (int i = 0; i < 3; i++)
		{
			Host.RunFrame(0.15f);
			shown[i] = sprite.spriteName;
		}
		// Run1, Run9, Run10 is numeric order of the suffix, where string order would put Run10
		// before Run9. At 10 frames per second the test expects one step for each 0.15 s frame.
		Assert.Equal(new[] { "Run1", "Run9", "Run10" }, shown);
		// 40.5 degrees is 90 degrees per second over three 0.15 s frames, 0.45 s in all.
		Assert.Equal(40.5f, spinner.transform.eulerAngles.y, 0.01f);
	}

	[Fact]
	public void LightRayDimsByCameraAngleAndGranuleHideFadesAndPutsTheMaterialBack()
	{
		Host.Reset();
		GameObject camera = new GameObject("Camera", typeof(Camera));
		LightRay ray = Make<LightRay>("Sun");
		ray.flare = ray.gameObject.AddComponent<LensFlare>();
		// Yaw -90 faces the light fully. At yaw -35, 55 degrees away, the brightness expected is
		// 2/3, and at yaw 0 it is 0.
		camera.transform.rotation = Quaternion.Euler(0f, -35f, 0f);
		Host.RunFrame();
		Assert.Equal(2f / 3f, ray.flare.brightness, 0.01f);
		camera.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
		Host.RunFrame();
		Assert.Equal(0f, ray.flare.brightness);
		// Pitching 22.5 degrees down at yaw -40 gives about 0.357.
		camera.transform.rotation = Quaternion.Euler(22.5f, -40f, 0f);
		Host.RunFrame();
		Assert.Equal(0.357f, ray.flare.brightness, 0.01f);
		// facing the light again, level and then looking a little up, it is full
		camera.transform.rotation = Quaternion.Euler(0f, -90f, 0f);
		Host.RunFrame();
		Assert.Equal(1f, ray.flare.brightness);
		camera.transform.rotation = Quaternion.Euler(-5f, -90f, 0f);
		Host.RunFrame();
		Assert.Equal(1f, ray.flare.brightness);

		GameObject body = new GameObject("Body");
		// The body stays inactive while GranuleHide's shader and texture are set, so activation
		// swaps the material with those fields in place.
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
		// Alpha is expected at 0.75 after a single 0.25 s frame. Deactivating then puts back the
		// original material object itself.
		Assert.Equal(0.75f, granule.color.a, 0.001f);
		body.SetActive(false);
		Assert.Same(original, skin.sharedMaterial);
	}

	[Fact]
	public void ExampleStartsAnalyticsAndItsButtonsReportLevels()
	{
		Host.Reset();
		// The event list is static, so it is cleared to count only this test's events.
		Umeng.GA.Events.Clear();
		Make<Example>("Example");
		Host.RunFrame();
		foreach (float top in new[] { 150f, 350f })
		{
			// Mouse y counts up from the bottom, so Screen.height - top puts the cursor top pixels
			// below the upper edge. A press frame and then a release frame form one click, first
			// at 150 and then at 350.
			Host.SetMouse(new Vector3(400f, Screen.height - top), true);
			Host.RunFrame();
			Host.SetMouse(new Vector3(400f, Screen.height - top), false);
			Host.RunFrame();
		}
		// The first two events come from starting the analytics, the last two from the clicks at
		// 150 and 350.
		Assert.Equal(new[] { "Start app key App Store", "SetLogEnabled True", "StartLevel your level name", "FinishLevel your level name" }, Umeng.GA.Events);
	}

	[Fact]
	public void ZombieVisibleFollowsWhetherTheCameraSeesTheBody()
	{
		Host.Reset();
		// The camera keeps its default rotation and looks along +z from z = -10, so z = -20 is
		// behind it and (2, 0, 5) is in front of it.
		new GameObject("Camera", typeof(Camera)).transform.position = new Vector3(0f, 0f, -10f);
		GameObject prefab = Resources.Load(FactoryController.PREFAB_PATH + FactoryController.getPrefabName(ObjectType.ZOMBIE_L1)) as GameObject;
		Zombie zombie = ((GameObject)Object.Instantiate(prefab)).GetComponent<Zombie>();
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
		GameObject close = new GameObject("Close"), target = new GameObject("Target"), panel = new GameObject("Panel");
		// The panel is inactive while test1's btn and targer are set, so the script sees both once
		// the panel is activated.
		panel.SetActive(false);
		test1 closer = panel.AddComponent<test1>();
		closer.btn = close;
		closer.targer = target;
		panel.SetActive(true);
		Test toggler = Make<Test>("Test");
		toggler.btn_story = new GameObject("Story");
		toggler.btn_endless = new GameObject("Endless");
		Host.RunFrame();
		close.SendMessage("OnClick");
		Assert.False(target.activeSelf);
		toggler.btn_story.SendMessage("OnClick");
		Assert.False(toggler.btn_endless.activeSelf);
		// A second click shows Endless again, so the script toggles it rather than only hiding it.
		toggler.btn_story.SendMessage("OnClick");
		Assert.True(toggler.btn_endless.activeSelf);
	}

	[Fact]
	public void TestScriptsLogAwakeOrderAndTouchesSpawnCloneAppendAndMeasureTurnSpeed()
	{
		Host.Reset();
		StringWriter log = new StringWriter();
		TextWriter console = Console.Out;
		// The scripts' logs are captured here, and the console is put back before the asserts, so
		// a failing assert leaves output restored.
		Console.SetOut(log);
		GameObject go = new GameObject("AwakeOrder");
		go.AddComponent<TestAwakeTwo>();
		go.AddComponent<TestAwakeOne>();
		Make<TouchTest>("Touches");
		Host.SetTouches(new Touch { fingerId = 2, phase = TouchPhase.Began });
		Host.RunFrame();
		Host.SetTouches(new Touch { fingerId = 2, phase = TouchPhase.Ended });
		Host.RunFrame();
		Console.SetOut(console);
		// Only the presence of each line is checked, not the order of the two awake lines.
		foreach (string line in new[] { "TestAwakeOne/////", "TestAwakeTwo/////", "****touch 2:Began.", "****touch 2:Ended." })
			Assert.Contains(line, log.ToString());

		// The second Reset clears the first part's objects before the spawner, text, update and
		// angle scripts are built.
		Host.Reset();
		testSetPosCtrl spawner = Make<testSetPosCtrl>("Spawner");
		spawner.prefab = new GameObject("Ball");
		spawner.createCount = 5;
		testTextAsset text = spawner.gameObject.AddComponent<testTextAsset>();
		text.s = "line";
		Make<testUpdate>("Updater");
		GameObject wheel = new GameObject("Wheel", typeof(Rigidbody));
		testAngleAccelerate meter = wheel.AddComponent<testAngleAccelerate>();
		Host.RunFrame();
		Assert.Equal(0.2f, Time.timeScale);
		// one fixed step (0.02 s of scaled time) turning 1 degree, then one standing still
		wheel.transform.eulerAngles = new Vector3(0f, 0f, 1f);
		// A 0.1 s frame at time scale 0.2 is the 0.02 s of scaled time.
		Host.RunFrame(0.1f);
		Assert.Equal(250f, meter.speed, 0.5f);
		Host.RunFrame(0.1f);
		Assert.Equal(0f, meter.speed);
		// Every GameObject is reached through its Transform, and clones carry the "(Clone)" suffix
		// on their names.
		GameObject[] balls = Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).Where(g => g.name == "Ball(Clone)").ToArray();
		Assert.Equal(5, balls.Length);
		Assert.All(balls, b => Assert.True(Vector3.Distance(b.transform.position, Vector3.up * 20f) <= 3f));
		Assert.Equal("lineaaaaaaaaaaaaaaaa", text.s);
		Assert.Equal(1001, Object.FindObjectsOfType<testUpdate>().Length);
	}

	/// <summary>
	/// Helper for the next test: its Awake fails the test unless GameTextDes.Instance is already
	/// set when it runs.
	/// </summary>
	class ReadsTextsOnAwake : MonoBehaviour
	{
		void Awake() { Assert.NotNull(GameTextDes.Instance); }
	}

	[Fact]
	public void TextsAndSdkKeepTheFirstCopyAcrossLoadsAlsoWhenReadBeforeTheyStartAndDropLaterOnes()
	{
		Host.Reset();
		Host.SceneBuilder = null;
		// another script's Awake reads the texts before their own Awake, the SDK is read before its Start
		GameObject first = new GameObject("GameTextDes");
		// The object stays inactive until both components are added, so on activation
		// ReadsTextsOnAwake wakes before GameTextDes.
		first.SetActive(false);
		first.AddComponent<ReadsTextsOnAwake>();
		GameTextDes texts = first.AddComponent<GameTextDes>();
		first.SetActive(true);
		CytarenSdk sdk = Make<CytarenSdk>("Sdk");
		Assert.Same(sdk, CytarenSdk.Instance);
		GameObject again = new GameObject("GameTextDes", typeof(GameTextDes));
		Host.RunFrame();
		// This uses == instead of Assert.Null because UnityEngine.Object's == reports a destroyed
		// object as null while the C# reference still exists.
		Assert.True(again == null);
		// After loading level 1, the first text and SDK objects must still be alive and still
		// registered as the instances.
		Application.LoadLevel(1);
		Host.RunFrame();
		Assert.Same(texts, GameTextDes.Instance);
		Assert.Same(sdk, CytarenSdk.Instance);
		Assert.True(sdk != null);
	}

	[Fact]
	public void ScreenWidgetsFitTheInsetToTheScreenAndHideWhatLeavesIt()
	{
		Host.Reset();
		GUITexture texture = Make<GUITexture>("Icon");
		texture.pixelInset = new Rect(128f, 72f, 256f, 144f);
		texture.gameObject.AddComponent<GUITextureScaler>();
		// The inset is scaled from a 1280 x 720 layout as soon as the scaler is added, with no
		// frame run. On a 640 x 360 screen, (128, 72, 256, 144) becomes (64, 36, 128, 72).
		float sx = Screen.width / 1280f, sy = Screen.height / 720f;
		Assert.Equal(new Rect(128f * sx, 72f * sy, 256f * sx, 144f * sy), texture.pixelInset);
		GameObject button = new GameObject("Button");
		button.AddComponent<UISprite>().width = 80;
		UIButton uiButton = button.AddComponent<UIButton>();
		button.AddComponent<UIHideOutSide>();
		// The panel's UIHideOutSide hides only its mainChildTexture and leaves the panel active,
		// while the button's own copy disables the UIButton instead.
		GameObject panel = new GameObject("Panel"), picture = new GameObject("Picture", typeof(UISprite));
		picture.transform.parent = panel.transform;
		panel.AddComponent<UIHideOutSide>().mainChildTexture = picture;
		// Moving both objects to (2, 0.5, 0) and later to (0.5, 0.5, 0) flips them between hidden
		// and shown on the next frame.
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
}
