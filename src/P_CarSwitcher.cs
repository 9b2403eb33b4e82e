using UnityEngine;

/// <summary>
/// Garage car models. Each car carries a P_WeaponHolderPointGetter, and the weapon switchers are
/// moved onto the shown car's holder point.
/// </summary>
public class P_CarSwitcher : P_Switcher {

	public static P_CarSwitcher Instance;

	void Awake() {
		if (Instance != null && Instance != this) {
			Debug.LogWarning(Instance.name + " instance should be singleton!");
		} else {
			Instance = this;
		}
	}

	void OnDestroy() {
		if (Instance == this) {
			Instance = null;
		}
	}

	public void SwitchToSpecCar(int carIndex) {
		showItem(carIndex);
	}

	protected override void showItem(int index) {
		base.showItem(index);
		P_WeaponHolderPointGetter holder = itemList[index].GetComponentInChildren<P_WeaponHolderPointGetter>();
		if (holder != null) {
			if (P_WeaponSwitcher.Instance != null) {
				P_WeaponSwitcher.Instance.mountTo(holder.holderPoint);
			}
			if (P_WeaponSwitcher.RocketInstance != null) {
				P_WeaponSwitcher.RocketInstance.mountTo(holder.holderPoint);
			}
		}
		// Each car has its own starting zoom distance.
		if (MonoInstance<P_TransformCamera>.instance != null) {
			MonoInstance<P_TransformCamera>.instance.updateZoom2Origin(index);
		}
	}
}
