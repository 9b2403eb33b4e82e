/*
 * While active, rotates each transform in reloadViewList about its local Z axis by its
 * rotateSpeedList rate in degrees per second; show and hide set it opposite to the Aim crosshair.
 */
using UnityEngine;

public class WeaponReloadView : MonoInstance<WeaponReloadView> {
	public Transform[] reloadViewList;
	public float[] rotateSpeedList;
	
	void Start () {
	
	}

	void Update () {
		for (int i = 0; i < reloadViewList.Length; i++) {
			reloadViewList[i].Rotate(Vector3.forward, rotateSpeedList[i] * Time.deltaTime, Space.Self);
		}
	}

	public void hide() {
		gameObject.SetActiveRecursively(false);
		MonoInstance<Aim>.instance.setVisble(true);
	}

	/// <summary>
	/// Unlike hide, leaves the Aim crosshair as it was.
	/// </summary>
	public void reset() {
		gameObject.SetActiveRecursively(false);
	}

	public void show() {
		gameObject.SetActiveRecursively(true);
		MonoInstance<Aim>.instance.setVisble(false);
	}
}
