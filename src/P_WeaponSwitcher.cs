using UnityEngine;

/// <summary>
/// Garage weapon models: Instance shows the machine guns, RocketInstance (isRocket) the rockets.
/// Switching to a weapon in its feature view fires it once: its muzzle shows for muzzleShowTime
/// seconds, and isMuzzleShowing is set meanwhile.
/// </summary>
public class P_WeaponSwitcher : P_Switcher {

	public static P_WeaponSwitcher Instance;
	public static P_WeaponSwitcher RocketInstance;
	public static bool isMuzzleShowing;

	public bool isRocket;
	public GameObject[] muzzleList;
	public float muzzleShowTime = 1f;
	private float muzzleTimeFlag;
	private bool isMuzzleOn;

	void Awake() {
		if (isRocket) {
			RocketInstance = this;
		} else {
			Instance = this;
		}
	}

	void OnDestroy() {
		if (Instance == this) {
			Instance = null;
		}
		if (RocketInstance == this) {
			RocketInstance = null;
		}
		if (isMuzzleOn) {
			isMuzzleShowing = false;
		}
	}

	public void SwtichToSpeci(int index) {
		hideMuzzle();
		showItem(index);
	}

	public override void toIndex(int index, bool isSmooth) {
		hideMuzzle();
		base.toIndex(index, isSmooth);
		if (isSmooth) {
			showMuzzle();
		}
	}

	/// <summary>
	/// Keeps the switcher's local offset, so it sits at the same place on every car.
	/// </summary>
	public void mountTo(Transform holderPoint) {
		if (holderPoint == null) {
			return;
		}
		Vector3 localPos = transform.localPosition;
		Quaternion localRot = transform.localRotation;
		transform.parent = holderPoint;
		transform.localPosition = localPos;
		transform.localRotation = localRot;
	}

	private void showMuzzle() {
		if (muzzleList == null || currentIndex >= muzzleList.Length || muzzleList[currentIndex] == null) {
			return;
		}
		muzzleList[currentIndex].SetActive(true);
		muzzleTimeFlag = muzzleShowTime;
		isMuzzleOn = true;
		isMuzzleShowing = true;
	}

	private void hideMuzzle() {
		if (isMuzzleOn) {
			isMuzzleOn = false;
			isMuzzleShowing = false;
			muzzleList[currentIndex].SetActive(false);
		}
	}

	void Update() {
		if (isMuzzleOn) {
			muzzleTimeFlag -= Time.deltaTime;
			if (muzzleTimeFlag <= 0) {
				hideMuzzle();
			}
		}
	}
}
