// The scenes: what the game's scene files held, built as objects with the project's components.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

static partial class Scenes
{
	// ---- scene 3: highway ----

	static void SceneHighway()
	{
		Audio();
		GameObject car = Root("H_Car", "BoxCollider", "Rigidbody");
		BoxCollider box = car.GetComponent<BoxCollider>();
		box.size = new Vector3(2, 1.5f, 4);
		box.center = new Vector3(0, 0.75f, 0);
		string[] springClips = { "H_car_collision_in_left_little", "H_car_collision_in_left_big", "H_car_collision_in_right_little", "H_car_collision_in_right_big" };
		GameObject spring = Anim(Child(car, "carSpring"), 0.5f, springClips);
		GameObject shake = Child(spring, "shakeHelper");
		string[] holderClips = { "H_car_catch_left", "H_car_catch_right", "H_car_shake_left_little", "H_car_shake_right_little" };
		GameObject holder = Anim(Child(shake, "carHolder"), 0.4f, holderClips);
		Set(holder, "H_CarAnimation", "catchLeftName", holderClips[0], "catchRightName", holderClips[1],
			"leftLittleShakeName", holderClips[2], "rightLittleShakeName", holderClips[3], "animationHolder", holder);
		GameObject body = Child(holder, "body", "MeshRenderer");
		Func<string, float, float, Transform> hang = (n, x, z) =>
		{
			Transform t = Child(holder, n).transform;
			t.localPosition = new Vector3(x, 0.3f, z);
			return t;
		};
		Transform[] left = { hang("hangL0", -1.4f, -1), hang("hangL1", -1.4f, 1) };
		Transform[] right = { hang("hangR0", 1.4f, -1), hang("hangR1", 1.4f, 1) };
		// the car stands until the game starts it (H_Car.startDrive switches it on)
		Set(car, "H_Car", "animCtrl", holder, "carBody", body, "carRoot", car.transform, "carSpring", spring.transform,
			"shakeHelper", shake.transform, "carHolder", holder.transform, "leftHangs", left, "rightHangs", right,
			"normalSpeed", 50f, "normalTurnAngle", 30f, "minTurnAngle", 15f, "rectSizeForZombie", new Vector2(1.2f, 2.5f), "shakePivotOffset", 1f,
			"enabled", false);

		GameObject rig = Root("CameraRig", "H_CameraController");
		rig.transform.position = new Vector3(0, 5, -10);
		rig.transform.eulerAngles = new Vector3(15, 0, 0);
		Set(rig, "H_CameraController", "target", car.transform);
		GameObject cam = Anim(Child(rig, "Main Camera", "Camera"), 1f, "H_camera_shake", "H_camera_acc");
		cam.tag = "MainCamera";
		cam.GetComponent<Animation>().clip = cam.GetComponent<Animation>().GetClip("H_camera_shake");
		cam.GetComponent<Animation>().playAutomatically = false;
		Set(Child(holder, "gun"), "H_Gun", "gunTransform", holder.transform.Find("gun"));
		foreach (string single in new[] { "H_ZombieCreator", "H_RoadBlockCreator", "H_SectionController", "H_Taximeter", "H_Collector", "H_TaskSystem", "FactoryController" })
			Root(single, single);
		GameObject road = Root("Road", "MeshRenderer");
		road.GetComponent<Renderer>().sharedMaterial = new Material(Shader.Find("Diffuse")) { name = "road" };

		GameObject ui = UIRoot();
		Camera uiCamera = ui.transform.parent.GetComponent<Camera>();
		GameObject fog = Anim(Child(ui, "Fog", "GUITexture"), 1f, "ui_fog_show", "ui_fog_hide");
		InfoHint(ui);
		Set(Root("NightMode", "NightMode"), "NightMode", "sceneRenderers", new[] { road.GetComponent<Renderer>() },
			"ojNightVision", Hidden(Label(ui, "NightVision", "夜视仪已开启")));
		Screen(ui, "UIPrepare");
		Set(Screen(ui, "H_UIPlaying"), "H_UIPlaying", "curveTaskShow", Curve(0, 0, 1, 1), "curveTaskHide", Curve(0, 0, 1, 1));
		MissionScreens(ui, "HIGHWAY_SETTING", "UISureDialogRoad");
		Set(Root("H_GameStateController", "H_GameStateController"), "H_GameStateController", "uiList", new object[0],
			"curveCarSteerFactor", Curve(-1, -1, 1, 1), "bounscamera", uiCamera, "ojFog", fog);
	}
	// ---- scenes 4-7: gunner (the four maps differ only in their art) ----
}
