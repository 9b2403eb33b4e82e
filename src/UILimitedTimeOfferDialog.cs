/*
 * Shows the current limited-time offer, whose row in GameController's offer tables is
 * limitedTimeOfferIndex and whose columns are the buy buttons. A purchase spends GameData.money,
 * adds stock for the item type equal to the button position and records it in
 * GameData.currentLimitedTimeOfferBoughtList; buying every entry ends the offer. While shown,
 * Update polls Platform.getRemainLimitedTime and mirrors the countdown here and on UIMainMenu,
 * disabling the buttons at zero.
 */
using UnityEngine;

public class UILimitedTimeOfferDialog : UIDialogBase {

	public UILimitedTimeOfferDialogGetter uiGetter;
	
	public static UILimitedTimeOfferDialog instance;
    /// <summary>
    /// Countdown text written once every item is bought.
    /// </summary>
    public static string noTimeStr = "00:00:00";

	private bool isTimeUpdate = false;
	private int moneyWhenIn;
	private int remainTimeSecondsIn;
	/// <summary>
	/// Last remaining-seconds value drawn, so labels are rewritten only when the second changes.
	/// </summary>
	private int remainTimeFlag;

	protected void Awake() {
		if (instance != null && instance != this) {
			Debug.LogWarning(instance.name + " instance should be singleton!");
		} else {
			instance = this;
		}
	}
	
	/// <summary>
	/// With too little money a prompt opens whose OK leads to UIStore; otherwise the button is
	/// disabled and labelled "Bought" and, once all entries are bought, the countdown stops and the
	/// platform offer is completed.
	/// </summary>
	private void buyItem(int index) {
		int price = GameController.limitedTimeOfferItemPriceList [GameController.limitedTimeOfferIndex, index];
		if (GameData.money < price) {
			UISureDialog.instance.isAddToUIStack = false;
		UISureDialog.instance.showSureDialog1(GameTextDes.Instance.text_title_nocash, OfferClick, true, false,false);
		} else {
			GameData.money -= price;
			
			int Count = GameController.limitedTimeOfferItemCountList [GameController.limitedTimeOfferIndex, index];
			// The button position is cast to ItemType, so button i grants the type whose value is
			// i.
			switch ((ItemType)index) {
			case ItemType.HEALTH_BAG:
				GameData.healthBags += Count;
				break;
			case ItemType.HAND_GRENADE:
				GameData.handGrenades += Count;
				break;
			case ItemType.LANDMINE:
				GameData.landmines += Count;
				break;
			}
			refreshMoney (GameData.money);
			if (UIHead.instance != null) {
				UIHead.instance.refreshMoney(GameData.money);
			}
			GameData.currentLimitedTimeOfferBoughtList[index] = true;
			uiGetter.btBuyList [index].GetComponent<UIButton>().SetState (UIButtonColor.State.Disabled, true);
			uiGetter.labelBuyList [index].text = "Bought";
			if (checkAllItemBought()) {
				// close timer;
				isTimeUpdate = false;
				uiGetter.txtTime.text = noTimeStr;
				if (UIMainMenu.instance != null) {
					UIMainMenu.instance.refreshTxtTime(noTimeStr);
				}
				Platform.completeCurrentTimeLimitedOffer();
			}

			MonoInstance<AudioController>.instance.play(AudioType.CLAIM_BONUS);
		}
	}

	private bool checkAllItemBought() {
		// An empty list counts as all bought.
		for (int i = 0; i < GameData.currentLimitedTimeOfferBoughtList.Length; i ++) {
			if (!GameData.currentLimitedTimeOfferBoughtList[i]) {
				return false;
			}
		}
		return true;
	}

	// when shop menu container return to us, it will also call enableUpdate;
	public override void enableUpdate ()
	{
		base.enableUpdate ();
		refreshMoney (GameData.money);
	}

	private string formatTime(int time) {
		if (time >= 10) {
			return time.ToString();
		}
		return "0"+time;
	}
	/// <summary>
	/// Splits seconds into zero-padded hours, minutes and seconds: 3725 gives 1, 125/60 = 2 and 5,
	/// so "01:02:05"; hours of 100 or more print three digits.
	/// </summary>
	public string getRemainTimeStr(int remainSeconds) {
		int hour = remainSeconds / 3600;
		int minute = (remainSeconds % 3600) / 60;
		int seconds = remainSeconds % 60;
        return formatTime(hour) + ":" + formatTime(minute) + ":" + formatTime(seconds);
	}

	/// <summary>
	/// Saves only when money differs from the snapshot taken in show, so closing without a purchase
	/// writes nothing.
	/// </summary>
	public override void hide ()
	{
		base.hide ();
		if (moneyWhenIn != GameData.money) {
			GameData.saveAllData();
		}
	}

	// implement abstract method
	#region implement abstract method
	protected override void internalCreateUI ()
	{
		GameObject go = creator.createUI (transform, prefabName);
		if (go != null) {
			uiGetter = go.GetComponent<UILimitedTimeOfferDialogGetter> ();
		}
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
	}
	protected override MonoBehaviour internalGetUIGetter ()
	{
		return uiGetter;
	}
	protected override void internalSetUIGetterNull ()
	{
		uiGetter = null;
	}
	#endregion

	/// <summary>
	/// Handles the offer's buy and close buttons and, as the callback given in buyItem, the sure
	/// dialog's buttons, whose OK switches to UIStore.
	/// </summary>
	public void OfferClick(GameObject bt) {
		for (int i = 0; i < uiGetter.btBuyList.Length; i ++) {
			if (bt == uiGetter.btBuyList[i]) {
				buyItem(i);
				break;
			}
		}
		if (bt == uiGetter.btCancel) {
			MonoInstance<UISwitcher>.instance.backToLastUI ();
		} else if (bt == UISureDialog.instance.uiGetter.btOk || bt == UISureDialog.instance.uiGetter.btCancel ||  bt == UISureDialog.instance.uiGetter.btCancel2) {
			if (bt == UISureDialog.instance.uiGetter.btOk) {
			// enter shop
			UIStore.instance.refreshMoney(GameData.money);
            UIStore.instance.isDialog=true;
			MonoInstance<UISwitcher>.instance.changeUI (UIStore.instance);
			} else if (bt == UISureDialog.instance.uiGetter.btCancel || bt == UISureDialog.instance.uiGetter.btCancel2) {
				MonoInstance<UISwitcher>.instance.backToLastUI ();
			}
			UISureDialog.instance.DestoryShowDialog (OfferClick);
		}	
	}
	
	protected void OnDestroy() {
		instance = null;
	}
	
	private void refreshMoney(int money) {
		if (uiGetter != null) {
			uiGetter.txtMoney.text = money.ToString();
		}
	}
	
	public override void show() {
		base.show ();
		for (int i = 0; i < uiGetter.txtPriceList.Length; i ++) {
			uiGetter.txtOldPriceList[i].text = GameController.limitedTimeOfferItemPriceList_Old[GameController.limitedTimeOfferIndex, i].ToString();
			uiGetter.txtPriceList[i].text = GameController.limitedTimeOfferItemPriceList[GameController.limitedTimeOfferIndex, i].ToString();
			uiGetter.txtNumList[i].text = "x"+GameController.limitedTimeOfferItemCountList[GameController.limitedTimeOfferIndex, i];
		}
		refreshMoney(GameData.money);
		// Snapshot compared in hide to decide whether to save.
		moneyWhenIn = GameData.money; 
		isTimeUpdate = true;
		for (int i = 0; i < uiGetter.btBuyList.Length; i ++) {
			if (GameData.currentLimitedTimeOfferBoughtList[i]) {
				uiGetter.btBuyList [i].GetComponent<UIButton>().SetState (UIButtonColor.State.Disabled, true);
				uiGetter.labelBuyList [i].text = "Bought";
			} else {
				uiGetter.btBuyList [i].GetComponent<UIButton>().SetState (UIButtonColor.State.Normal, true);
				uiGetter.labelBuyList [i].text = "Buy";
			}
		}

		// -1 never equals a clamped remaining time, so the first Update after show always draws
		// the countdown.
		remainTimeFlag = -1;
	}
	
	void Update() {
		if (isTimeUpdate) {
			int remainTime = Platform.getRemainLimitedTime();
			// Clamping keeps the formatted time non-negative, and clearing isTimeUpdate stops
			// polling after 00:00:00 is drawn.
			if (remainTime <= 0) {
				remainTime = 0;
				isTimeUpdate = false;
				// disabled all buttons
				for (int i = 0; i < uiGetter.btBuyList.Length; i ++) {
					uiGetter.btBuyList [i].GetComponent<UIButton>().SetState (UIButtonColor.State.Disabled, true);
				}
			} 
			
			if (remainTimeFlag != remainTime) {
				string timeStr = getRemainTimeStr(remainTime);
				uiGetter.txtTime.text = timeStr;
				remainTimeFlag = remainTime;
				
				if (UIMainMenu.instance != null) {
					UIMainMenu.instance.refreshTxtTime(timeStr);
				}
			}

		}
	}
}
