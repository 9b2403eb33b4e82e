// The scenes: what the game's scene files held, built as objects with the project's components.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

static partial class Scenes
{
	static void SceneGunner(int map)
	{
		Audio();
		GameObject ground = Root("Ground", "MeshRenderer", "BoxCollider");
		ground.transform.position = new Vector3(0, -0.5f, 0);
		ground.GetComponent<BoxCollider>().size = new Vector3(400, 1, 400);
		ground.GetComponent<Renderer>().sharedMaterial = new Material(Shader.Find("Diffuse")) { name = "ground" + map };

		GameObject car = Root("Car", "Car", "BoxCollider");
		car.GetComponent<BoxCollider>().size = new Vector3(2.4f, 1.5f, 5);
		car.GetComponent<BoxCollider>().center = new Vector3(0, 0.75f, 0);
		GameObject cam = Child(car, "Main Camera", "Camera", "CameraController");
		cam.tag = "MainCamera";
		// The gunner stands on the roof: eye height 1.6 m, under a zombie's head.
		cam.transform.localPosition = new Vector3(0, 1.6f, 0);
		cam.GetComponent<Camera>().fieldOfView = 60;

		// The weapons ride with the view; a hidden weapon's object is inactive.
		GameObject weapons = Child(cam, "Weapons");
		GameObject gun = Child(weapons, "Gun", "Emitter");
		GameObject rocket = Child(weapons, "RocketLauncher", "RocketEmitter");
		GameObject flame = Child(weapons, "FlameThrower", "RocketEmitter");
		GameObject tesla = Child(weapons, "TeslaCoil", "RocketEmitter");
		foreach (GameObject r in new[] { rocket, flame, tesla }) Set(r, "RocketEmitter", "x", 1000f, "y", 150f);
		GameObject laser = Child(weapons, "LaserCleaver", "LaserEmitter");
		GameObject beam = Child(laser, "Laser", "Laser");
		GameObject beamRenderer = Child(beam, "beam", "MeshRenderer");
		Set(beam, "Laser", "emitter", laser, "beam", beamRenderer);
		Set(laser, "LaserEmitter", "laser", beam);
		GameObject shock = Child(weapons, "ShockWaver", "ShockWaveEmitter");
		GameObject wave = Child(shock, "ShockWave", "ShockWave", "MeshRenderer");
		wave.GetComponent<Renderer>().sharedMaterial = new Material(Shader.Find("Diffuse")) { name = "shockwave" };
		Set(wave, "ShockWave", "emitter", shock, "shockRange", new Vector2(2, 15), "shockSpeed", 10f, "otherWaves", new Transform[0]);
		Set(shock, "ShockWaveEmitter", "shockWave", wave);
		GameObject input = Root("EmitterInput", "EmitterInput");
		Set(Root("WeaponController", "WeaponController"), "WeaponController", "gunEmitter", gun,
			"greatWeaponEmitters", new[] { rocket, flame, tesla, laser, shock }.Select(w => w.GetComponents<MonoBehaviour>().First(m => m.GetType().Name.EndsWith("Emitter"))).ToArray(),
			"emitterInput", input, "gunTextures", new Texture[0], "rocketTextures", new Texture[0]);

		GameObject range = Root("AttackRange", "AttackRange");
		Set(range, "AttackRange", "range", Hidden(Child(range, "ring", "MeshRenderer")).transform);
		Set(Root("CarInController", "CarInController"), "CarInController", "carTrans", car.transform);
		Root("FactoryController", "FactoryController");
		Root("ZombieListGetter", "ZombieListGetter");
		Root("ZombieLevel", "ZombieLevel");
		Root("TaskSystem", "TaskSystem");
		Root("TouchHelper", "TouchHelper");
		// Two spawn points on each side of the car, 40 m out, walking in along a way point.
		GameObject waves = Root("ZombieWave", "ZombieWave");
		var creators = new List<Component>();
		for (int d = 0; d < 4; d++)
			for (int k = 0; k < 2; k++)
			{
				Vector3 dir = Quaternion.Euler(0, d * 90, 0) * Vector3.forward;
				Vector3 side = Quaternion.Euler(0, d * 90 + 90, 0) * Vector3.forward;
				GameObject c = Child(waves, "creator" + (d * 2 + k));
				c.transform.position = dir * 40 + side * (k == 0 ? -8 : 8);
				GameObject point = Child(c, "point");
				point.transform.position = dir * 15 + side * (k == 0 ? -3 : 3);
				creators.Add(Set(c, "ZombieCreator", "toCarDirection", d, "pathPoints", new[] { point.transform }));
			}
		Set(waves, "ZombieWave", "creatorList", creators);
		GameObject presets = Root("PresetObjectController", "PresetObjectController");
		Set(presets, "PresetObjectController", "presetPoints", Enumerable.Range(0, 6).Select(i =>
		{
			Transform t = Child(presets, "preset" + i).transform;
			t.position = Quaternion.Euler(0, i * 60 + 30, 0) * Vector3.forward * 14;
			return t;
		}).ToArray());

		GameObject ui = UIRoot();
		Camera uiCamera = ui.transform.parent.GetComponent<Camera>();
		Hud(ui);
		Set(Root("NightMode", "NightMode"), "NightMode", "sceneRenderers", new[] { ground.GetComponent<Renderer>() },
			"ojNightVision", Hidden(Label(ui, "NightVision", "夜视仪已开启")));
		Screen(ui, "UICarIn");
		Screen(ui, "UIPrepare");
		Set(Screen(ui, "UIPlaying"), "UIPlaying", "curveTaskShow", Curve(0, 0, 1, 1), "curveTaskHide", Curve(0, 0, 1, 1));
		MissionScreens(ui, "GUNNER_SETTING", "UISureDialogGun");
		Set(Root("GameStateController", "GameStateController"), "GameStateController", "cameraCtrl", cam, "shockWaveEmitter", shock,
			"curveExplodeDamage", Curve(0, 1, 1, 0.3f), "bonuscamera", uiCamera, "uiList", new object[0]);
	}

	// The heads-up parts of the gunner view that sit in the UI root, outside the screens.
	static void Hud(GameObject ui)
	{
		GameObject aim = Child(ui, "Aim", "Aim");
		Set(aim, "Aim", "ojGunAim", Child(aim, "gunAim", "UISprite"), "ojRocketAim", Hidden(Child(aim, "rocketAim", "UISprite")));
		GameObject reload = Child(ui, "WeaponReloadView", "WeaponReloadView");
		Set(reload, "WeaponReloadView", "reloadViewList", new[] { Child(reload, "ring0", "UISprite").transform, Child(reload, "ring1", "UISprite").transform },
			"rotateSpeedList", new[] { 180f, -270f });
		GameObject flash = Child(ui, "MuzzleFlash", "MuzzleFlash");
		Set(flash, "MuzzleFlash", "icon", Child(flash, "icon", "UISprite"));
		InfoHint(ui);
		GameObject warning = Child(ui, "Warning", "Warning");
		Set(warning, "Warning", "directionWarnings", new[] { "right", "back", "left" }.Select(d => Hidden(Label(warning, "warning_" + d, "僵尸来袭"))).ToArray());
		GameObject radar = Child(ui, "Radar", "Radar");
		GameObject pos = Child(radar, "LedaiPos");
		GameObject pivot = Child(radar, "leftPivot");
		GameObject holder = Child(radar, "allHolder");
		GameObject map = Child(holder, "map");
		GameObject scaner = Anim(Child(holder, "scaner", "MeshRenderer"), 1f, "radar_scan");
		scaner.GetComponent<Animation>().clip = scaner.GetComponent<Animation>().GetClip("radar_scan");
		Func<string, Transform[]> icons = level => Enumerable.Range(0, 4).Select(i =>
			Anim(Child(map, level + "_" + i, "MeshRenderer"), 0.5f, "radar_object_attack", "radar_object_flash").transform).ToArray();
		Set(radar, "Radar", "LedaiPos", pos.transform, "leftPivot", pivot.transform, "allHolder", holder.transform,
			"transCarDirection", Child(holder, "carDirection").transform, "transMap", map.transform, "scaner", scaner,
			"L1List", icons("L1"), "L2List", icons("L2"), "L3List", icons("L3"),
			"renderDirComingFlags", Enumerable.Range(0, 4).Select(i => Child(holder, "coming" + i, "MeshRenderer").GetComponent<Renderer>()).ToArray());
	}

	static void InfoHint(GameObject ui)
	{
		GameObject hint = Child(ui, "InfoHint", "InfoHintController");
		Set(hint, "InfoHintController", "txtHint", Label(hint, "txtHint"));
	}
}
