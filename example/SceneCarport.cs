// The scenes: what the game's scene files held, built as objects with the project's components.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

static partial class Scenes
{
	// ---- scene 2: carport ----

	static void SceneCarport()
	{
		Audio();
		Garage();
		GameObject ui = UIRoot();
		Screen(ui, "UIHead", placed: true);
		Screen(ui, "P_UICarport", placed: true);
		Set(Screen(ui, "P_UIUpgrade", placed: true), "P_UIUpgrade", "isBuyShowSureDialog", true);
		// Kept off the screen stack like the code keeps its sure dialog: back from the store returns to the upgrade screen.
		Set(Screen(ui, "P_UIUnlockBuyDialog", dialog: true), "P_UIUnlockBuyDialog", "isAddToUIStack", false);
		Screen(ui, "UIStore");
		Screen(ui, "UIItemStoreDialog", dialog: true);
		Screen(ui, "UISureDialog", dialog: true);
		Tutorial(ui);
		Root("P_GameStateController", "P_GameStateController");
	}

	// The garage: the car, gun and rocket models and the orbiting camera (also behind the main menu).
	static void Garage()
	{
		GameObject cars = Root("P_CarSwitcher", "P_CarSwitcher");
		GameObject[] carList = Enumerable.Range(0, 5).Select(i => Shown(Child(cars, "car" + i), i == 0)).ToArray();
		foreach (GameObject car in carList)
			Set(car, "P_WeaponHolderPointGetter", "holderPoint", Child(car, "holder").transform);
		Set(cars, "P_CarSwitcher", "itemList", carList, "featurePointList", FeaturePoints(cars, new Vector3(0, 1.5f, -5)));
		foreach (bool rocket in new[] { false, true })
		{
			string kind = rocket ? "rocket" : "gun";
			GameObject w = Root(rocket ? "P_RocketSwitcher" : "P_GunSwitcher", "P_WeaponSwitcher");
			Set(w, "P_WeaponSwitcher", "isRocket", rocket,
				"itemList", Enumerable.Range(0, 5).Select(i => Shown(Child(w, kind + i), i == 0)).ToArray(),
				"featurePointList", FeaturePoints(w, new Vector3(0, 0.5f, -2)),
				"muzzleList", Enumerable.Range(0, 5).Select(i => Hidden(Child(w, "muzzle" + i))).ToArray());
		}
		GameObject holder = Root("CameraHolder");
		holder.transform.eulerAngles = new Vector3(20, 0, 0);
		GameObject cam = Child(holder, "Main Camera", "Camera");
		cam.tag = "MainCamera";
		GameObject blur = Hidden(Child(cam, "BlurMask", "MeshRenderer"));
		blur.transform.localPosition = new Vector3(0, 0, 1);
		blur.GetComponent<Renderer>().sharedMaterial = new Material(Shader.Find("Diffuse"));
		Set(cam, "P_TransformCamera", "cameraHolder", holder.transform, "curve", Curve(0, 0, 1, 1), "blurMask", blur);
	}

	static Transform[] FeaturePoints(GameObject parent, Vector3 offset)
	{
		return Enumerable.Range(0, 5).Select(i =>
		{
			Transform t = Child(parent, "feature" + i).transform;
			t.localPosition = offset;
			return t;
		}).ToArray();
	}
}
