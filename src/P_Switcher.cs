using UnityEngine;

/// <summary>
/// Shows one model of a garage category at a time (itemList[i] for item i) and moves the garage
/// camera to that item's feature view. featurePointList[i] is the camera pose that shows item i.
/// </summary>
public class P_Switcher : MonoBehaviour {

	public GameObject[] itemList;
	public Transform[] featurePointList;
	public int currentIndex = -1;

	/// <summary>
	/// With isSmooth the camera glides from the current feature view to the new item's one; without
	/// it only the model is swapped.
	/// </summary>
	public virtual void toIndex(int index, bool isSmooth) {
		showItem(index);
		if (isSmooth && MonoInstance<P_TransformCamera>.instance != null) {
			Transform point = featurePointList[index];
			MonoInstance<P_TransformCamera>.instance.toNextFeature(point.position, point.rotation);
		}
	}

	protected virtual void showItem(int index) {
		currentIndex = index;
		for (int i = 0; i < itemList.Length; i++) {
			itemList[i].SetActive(i == index);
		}
	}

	public void showFeature() {
		Transform point = featurePointList[currentIndex];
		MonoInstance<P_TransformCamera>.instance.toFeature(point.position, point.rotation);
	}
}
