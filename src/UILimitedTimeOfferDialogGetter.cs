/*
 * Holds the limited-time offer prefab's widgets and binds its buy and close buttons to
 * UILimitedTimeOfferDialog.instance.OfferClick for the object's whole lifetime, from Awake to
 * OnDestroy, so that instance must already be set when the prefab wakes.
 */
using UnityEngine;

public class UILimitedTimeOfferDialogGetter : MonoBehaviour {

	// ui name
	public GameObject[] btBuyList;
	public UILabel[] labelBuyList;
	public GameObject btCancel;
	public UILabel[] txtOldPriceList;
	public UILabel[] txtPriceList;
	public UILabel[] txtNumList;
	public UILabel txtMoney;
	public UILabel txtTime;

	void Awake () {
		for (int i = 0; i < btBuyList.Length; i ++) {
			UIBase.AddBtnDelegateEvent(btBuyList[i], UILimitedTimeOfferDialog.instance.OfferClick);
		}
		UIBase.AddBtnDelegateEvent(btCancel, UILimitedTimeOfferDialog.instance.OfferClick);
	}
	
	void OnDestroy() {
		for (int i = 0; i < btBuyList.Length; i ++) {
			UIBase.RemoveBtnDelegateEvent(btBuyList[i], UILimitedTimeOfferDialog.instance.OfferClick);
		}
		UIBase.RemoveBtnDelegateEvent(btCancel, UILimitedTimeOfferDialog.instance.OfferClick);
	}
	
}
