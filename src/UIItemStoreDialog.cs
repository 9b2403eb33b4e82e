/*
 * Runs the in-game item shop for one ItemType at a time. showItemDialog or mainpageshow sets the
 * type and switches the dialog in, and refreshItemsView fills prices and counts from
 * GameController tables indexed by that type and the button position. onButtonClick routes every
 * click: a buy spends GameData.money when there is enough, otherwise it opens UISureDialog with
 * onButtonClick as its callback, whose OK starts an SDK payment that later reaches success. Mode
 * flags captured on opening decide which playing HUD is refreshed and which game controller
 * resumes on cancel.
 */
using UnityEngine;

public class UIItemStoreDialog : UIDialogBase {

	public UIItemStoreDialogGetter uiGetter;
	/// <summary>
	/// Selects the row of itemPriceList, itemBuyCountList and itemNumlist used for display and
	/// purchases, and the block of payment rows read on OK.
	/// </summary>
	public ItemType itemType;

	public static UIItemStoreDialog instance;

	/// <summary>
	/// Set by showItemDialog from whichever game controller exists at that moment; buyItem reads
	/// isGunnerMode and the close branch reads both to resume the matching game.
	/// </summary>
	private bool isGunnerMode = false;
	private bool isRoadMode = false;

	/// <summary>
	/// Last value given to refreshMoney, kept so showImp can redraw the label after the UI is
	/// rebuilt.
	/// </summary>
	private int money;

	protected void Awake() {
		// A second instance only logs a warning and leaves the first one registered.
		if (instance != null && instance != this) {
			Debug.LogWarning(instance.name + " instance should be singleton!");
		} else {
			instance = this;
		}
	}

	void OnEnable() {
	}

	void OnDisable() {
	}

	/// <summary>
	/// Menu-side purchase: with too little money it offers a paid top-up, otherwise it deducts the
	/// price, adds the tier's count for grenades or landmines, refreshes the menu title and head
	/// bar, saves all data and plays the "+count" hint on that button.
	/// </summary>
	void buyItemMainmeun(ItemType type, int index2) {
		int price = GameController.itemPriceList [(int)type, index2];
		if (GameData.money < price) {
			int itemNum = GameController.itemNumlist [(int)type, index2];
			UISureDialog.instance.isAddToUIStack = false;
			UISureDialog.instance.uiGetter.transform.GetComponent<TweenScale>().to = new Vector3(0.7f,0.7f,1f);
			// The cash price in the prompt is (index2+3)*2, so tiers 0, 1 and 2 read 6, 8 and 10;
			// the item count between [ff0000] and [-] is colored by NGUI markup.
			UISureDialog.instance.showSureDialog2 ("现金不足,是否花费"+((index2+3)*2)+"元购买"+Platform.COINS_ADD[index2]+"现金,自动兑换[ff0000]"+
		                                       itemNum+"[-]个"+GameTextDes.Instance.nameprop[(int)type]+"?",
			                                      onButtonClick, true, false,index2, true);
		} else {
			GameData.money -= price;
			int Count = GameController.itemBuyCountList [(int)type, index2];

			switch (type) {
			case ItemType.HAND_GRENADE:
				GameData.handGrenades += Count;
				if(UIMainMenu.instance != null)
				{
					UIMainMenu.instance.refreshTitle();
				}
				UIHead.instance.refreshgrenade(GameData.handGrenades);
				UIHead.instance.refreshMoney(GameData.money);
				// Casting to double keeps the per-unit price fractional: a price of 10 for a Count
				// of 3 reports about 3.33, not 3.
				Umeng.GA.Buy(ItemType.HAND_GRENADE.ToString(),Count,(double)price/Count);
				break;
			case ItemType.LANDMINE:
				GameData.landmines += Count;
				if(UIMainMenu.instance != null)
				{
					UIMainMenu.instance.refreshTitle();
				}
				UIHead.instance.refreshlandmine(GameData.landmines);
				UIHead.instance.refreshMoney(GameData.money);
				Umeng.GA.Buy(ItemType.LANDMINE.ToString(),Count,(double)price/Count);
				break;
			}
			refreshMoney (GameData.money);
			// buyItem has no matching saveAllData call after a purchase.
			GameData.saveAllData ();
			uiGetter.txtBuyHintNumList [index2].text = "+" + Count;
			uiGetter.animBuyHintList [index2].gameObject.SetActiveRecursively (true);
			PlayAnimationWhenPause.instance.stopAnimation (uiGetter.animBuyHintList [index2] ["ui_item_buy_hint"]);
			PlayAnimationWhenPause.instance.playAnimation (uiGetter.animBuyHintList [index2] ["ui_item_buy_hint"]);
		}
	}

	/// <summary>
	/// In-level purchase. Without the gunner flag only HEALTH_BAG adds stock and refreshes
	/// H_UIPlaying; in gunner mode all three types add stock and refresh UIPlaying. The HUD shows
	/// saved stock plus the controller's in-level extra, e.g. 2 saved bags and healthBagsAdd of 1
	/// show 3.
	/// </summary>
	void buyItem(ItemType type, int index2) {
		int price = GameController.itemPriceList[(int)type, index2];

		// pay with money
		if (!isGunnerMode) {
			if (GameData.money < price) {
				int itemNum = GameController.itemNumlist[(int)type, index2];
				UISureDialog.instance.isAddToUIStack = false;
				UISureDialog.instance.uiGetter.transform.GetComponent<TweenScale>().to = new Vector3(0.7f,0.7f,1f);
				UISureDialog.instance.showSureDialog2 ("现金不足,是否花费"+((index2+3)*2)+"元购买"+Platform.COINS_ADD[index2]+"现金,自动兑换[ff0000]"+
				                                       itemNum+"[-]个"+GameTextDes.Instance.nameprop[(int)type]+"?",
				                                       onButtonClick, true, false,index2, true);
			} else {
				GameData.money -= price;
				
				int Count = GameController.itemBuyCountList[(int)type, index2];
				switch (type) {
				case ItemType.HEALTH_BAG:
					GameData.healthBags += Count;
					H_UIPlaying.instance.refreshHealthBagNum (GameData.healthBags + H_GameStateController.instance.healthBagsAdd);
					break;
				}
				refreshMoney (GameData.money);
				uiGetter.txtBuyHintNumList [index2].text = "+" + Count;
				uiGetter.animBuyHintList [index2].gameObject.SetActiveRecursively (true);
				PlayAnimationWhenPause.instance.stopAnimation (uiGetter.animBuyHintList [index2] ["ui_item_buy_hint"]);
				PlayAnimationWhenPause.instance.playAnimation (uiGetter.animBuyHintList [index2] ["ui_item_buy_hint"]);
			}
		}
		// gunner pay with money
		else {
			if (GameData.money < price) {
				UISureDialog.instance.isAddToUIStack = false;
				
				int itemNum = GameController.itemNumlist[(int)type, index2];
				UISureDialog.instance.uiGetter.transform.GetComponent<TweenScale>().to = new Vector3(0.7f,0.7f,1f);
				UISureDialog.instance.showSureDialog2 ("现金不足,是否花费"+((index2+3)*2)+"元购买"+Platform.COINS_ADD[index2]+"现金,自动兑换[ff0000]"+
				                                       itemNum+"[-]个"+GameTextDes.Instance.nameprop[(int)type]+"?",
				                                       onButtonClick, true, false,index2, true);
			} else {
				GameData.money -= price;
				
				int Count = GameController.itemBuyCountList[(int)type, index2];
				switch (type) {
				case ItemType.HEALTH_BAG:
					GameData.healthBags += Count;
					UIPlaying.instance.refreshHealthBagNum (GameData.healthBags + GameStateController.instance.healthBagsAdd);
					Umeng.GA.Buy(ItemType.HEALTH_BAG.ToString(),Count,(double)price/Count);
					break;
				case ItemType.HAND_GRENADE:
					GameData.handGrenades += Count;
					UIPlaying.instance.refreshHandGrenadeNum (GameData.handGrenades + GameStateController.instance.handGrenadesAdd);
					Umeng.GA.Buy(ItemType.HAND_GRENADE.ToString(),Count,(double)price/Count);
					break;
				case ItemType.LANDMINE:
					GameData.landmines += Count;
					UIPlaying.instance.refreshLandmineNum (GameData.landmines + GameStateController.instance.landminesAdd);
					Umeng.GA.Buy(ItemType.LANDMINE.ToString(),Count,(double)price/Count);
					break;
				}
				refreshMoney (GameData.money);
				uiGetter.txtBuyHintNumList [index2].text = "+" + Count;
				uiGetter.animBuyHintList [index2].gameObject.SetActiveRecursively (true);
				PlayAnimationWhenPause.instance.stopAnimation (uiGetter.animBuyHintList [index2] ["ui_item_buy_hint"]);
				PlayAnimationWhenPause.instance.playAnimation (uiGetter.animBuyHintList [index2] ["ui_item_buy_hint"]);	
			}
		}	
	}
	
	/// <summary>
	/// Stops every purchase hint clip before hiding.
	/// </summary>
	public override void hide() {
		for (int i = 0; i < uiGetter.animBuyHintList.Length; i ++) {
			PlayAnimationWhenPause.instance.stopAnimation(uiGetter.animBuyHintList[i]["ui_item_buy_hint"]);
		}
		base.hide();
	}

	void hideAll(GameObject[] ojs) {
		for (int i = 0; i < ojs.Length; i ++) {
			ojs[i].SetActiveRecursively(false);
		}
	}
	
	// implement abstract method
	#region implement abstract method
	protected override void internalCreateUI ()
	{
		// Instantiates the prefab under this transform and caches its getter; zero local position
		// and unit scale place it at the parent's origin at native size.
		GameObject go = creator.createUI (transform, prefabName);
		if (go != null) {
			uiGetter = go.GetComponent<UIItemStoreDialogGetter> ();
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
	/// Receives the buy buttons, the close button and the UISureDialog buttons, since the buy paths
	/// hand this method to the sure dialog as its callback.
	/// </summary>
	public void onButtonClick(GameObject bt) {
		for (int i = 0; i < uiGetter.btBuyList.Length; i ++) {
			// The button's position in btBuyList is the purchase tier, used as the column index
			// into every price and count table.
			if (bt == uiGetter.btBuyList[i]) {
				// A GameMenuController or P_GameStateController instance marks a menu context,
				// which takes buyItemMainmeun; otherwise buyItem handles the purchase.
				if(MonoInstance<GameMenuController>.instance != null || MonoInstance<P_GameStateController>.instance != null)
				{
					buyItemMainmeun(itemType,i);
				}
				else
				{
					buyItem (itemType, i);
				}
				break;
			}
		}
		if (bt == uiGetter.btCancel) {
			MonoInstance<UISwitcher>.instance.backToLastUI ();

			// Outside the menu the game was paused by showItemDialog, so closing clears
			// isShowItemStore and resumes the controller the mode flags select, gunner first.
			if(MonoInstance<GameMenuController>.instance == null)
			{
				// framework
				if(isGunnerMode) {
					// gunner
					GameStateController.instance.isShowItemStore = false;
					GameStateController.instance.resumeGame();
					
				}
				else if(isRoadMode){
					// road to money
					H_GameStateController.instance.isShowItemStore = false;
					H_GameStateController.instance.resumeGame();
				}
			}
			
		} else if (bt == UISureDialog.instance.uiGetter.btOk || bt == UISureDialog.instance.uiGetter.btCancel || bt == UISureDialog.instance.uiGetter.btCancel2) {
			if (bt == UISureDialog.instance.uiGetter.btOk) {
				// Each item type owns a block of payhaoxin rows with a stride of three starting at
				// row 12, offset by the tier kept in btnindex; with (int)itemType 1 and index 2
				// the row is 12+3+2 = 17, and its four columns go to Pay.
				int index = UISureDialog.instance.btnindex;
				#region 接入Socho
				CytarenSdk.Instance.Pay(GameController.payhaoxin[12+(int)itemType*3+index,0],GameController.payhaoxin[12+(int)itemType*3+index,1],
				                      GameController.payhaoxin[12+(int)itemType*3+index,2],GameController.payhaoxin[12+(int)itemType*3+index,3]);
				#endregion
				MonoInstance<UISwitcher>.instance.backToLastUI ();
			} else if (bt == UISureDialog.instance.uiGetter.btCancel || bt == UISureDialog.instance.uiGetter.btCancel2) {
				MonoInstance<UISwitcher>.instance.backToLastUI ();
			}
			UISureDialog.instance.DestoryShowDialog (onButtonClick);
		}
	}

	#region 接入计费之后回调函数
	/// <summary>
	/// Grants items bought with real money after the SDK reports success. The amount is itemNumlist
	/// at the tier still held in btnindex, from row 0 for HEALTH_BAG, 1 for HAND_GRENADE and 2
	/// otherwise, passed in a different AddItems argument per type. Each inventory display that
	/// currently exists is then refreshed, every one behind a null check, so this works from menus
	/// and from either game mode.
	/// </summary>
	public void success()
    {
        if(itemType==ItemType.HAND_GRENADE)
        {
            GameController.AddItems(0,0,GameController.itemNumlist[1,UISureDialog.instance.btnindex]);
        }
        else if(itemType==ItemType.HEALTH_BAG)
        {
            GameController.AddItems(GameController.itemNumlist[0,UISureDialog.instance.btnindex],0,0);
        }
        else
        {
            GameController.AddItems(0,GameController.itemNumlist[2,UISureDialog.instance.btnindex],0);
        }
		if (UIMainMenu.instance != null) {
			UIMainMenu.instance.refreshTitle ();
		}
		if(H_UIPlaying.instance != null)
		{
			H_UIPlaying.instance.refreshHealthBagNum (GameData.healthBags + H_GameStateController.instance.healthBagsAdd);
		}
        if(UIPlaying.instance != null)
        {
			UIPlaying.instance.refreshLandmineNum (GameData.landmines + GameStateController.instance.landminesAdd);
			UIPlaying.instance.refreshHandGrenadeNum (GameData.handGrenades + GameStateController.instance.handGrenadesAdd);
            UIPlaying.instance.refreshHealthBagNum(GameData.healthBags + GameStateController.instance.healthBagsAdd);
        }
        if (UIHead.instance != null) {
            UIHead.instance.refreshgrenade(GameData.handGrenades);
            UIHead.instance.refreshlandmine(GameData.landmines);
        }
    }
	/// <summary>
	/// Only a "result" of "0" grants items through success; "1", "2" and any other value change
	/// nothing.
	/// </summary>
	private void payResult(string result){
		SFJSONObject jsonObj =new SFJSONObject(result); 
		var retState = (string)jsonObj.get("result"); 
		var customParams =(string)jsonObj.get("customParams");
		//购买成功
		if(retState=="0"){
            success();
		}
		//购买取消
		else if(retState=="1"){  
			
		}
		//购买失败
		else if(retState=="2"){   
		}
	}
	#endregion
	protected void OnDestroy() {
		instance = null;
	}
	
	/// <summary>
	/// Hides the object groups of the two other types, picks the count labels of the current one,
	/// then writes each tier's price and "x" count from the itemType row; for any other type labels
	/// stays null and only prices are written.
	/// </summary>
	private void refreshItemsView() {
		UILabel[] labels = null;
		if (itemType == ItemType.HEALTH_BAG) {
			hideAll (uiGetter.ojHandGrenades);
			hideAll (uiGetter.ojLandmins);
			labels = uiGetter.txtHealthBagNumList;
		} else if (itemType == ItemType.HAND_GRENADE) {
			hideAll (uiGetter.ojHealthBags);
			hideAll (uiGetter.ojLandmins);
			labels = uiGetter.txtHandGrenadeNumList;
		} else if (itemType == ItemType.LANDMINE) {
			hideAll (uiGetter.ojHealthBags);
			hideAll (uiGetter.ojHandGrenades);
			labels = uiGetter.txtLandmineNumList;
		}
		int idx = ((int)itemType);
		// The loop length comes from txtPriceList, so each count label list needs at least that
		// many entries.
		for (int i = 0; i < uiGetter.txtPriceList.Length; i ++) {
			uiGetter.txtPriceList[i].text = GameController.itemPriceList[idx,i].ToString();
			if (labels != null) {
				labels[i].text = "x"+GameController.itemBuyCountList[idx,i];
			}
		}
	}
	
	/// <summary>
	/// Caches the value even without a UI, since uiGetter is null before internalCreateUI and after
	/// internalSetUIGetterNull.
	/// </summary>
	public void refreshMoney(int _money) {
		money = _money;
		if (uiGetter != null) {
			uiGetter.txtMoney.text = money.ToString ();
		}
	}

    public void refreshgrenade(int _grenade) { }

    public void refreshlandmine(int _landmine) { }
	
	public override void showImp ()
	{
		base.showImp ();
		
		// Uses the cached value, which showItemDialog and mainpageshow update from GameData.money
		// after switching the dialog in.
		refreshMoney (money);
		refreshItemsView();	
		// Purchase hints start hidden; only a purchase activates one.
		for (int i = 0; i < uiGetter.animBuyHintList.Length; i ++) {
			uiGetter.animBuyHintList[i].gameObject.SetActiveRecursively(false);
		}
	}

	/// <summary>
	/// Opens the store from a menu without pausing anything or touching the mode flags, which keep
	/// their values from the last showItemDialog call.
	/// </summary>
	public void mainpageshow(ItemType type)
	{
		itemType = type;
		MonoInstance<UISwitcher>.instance.changeUI (this);
		refreshMoney (GameData.money);
	}

	public void showItemDialog(ItemType type) {
		itemType = type;
		// Both flags can be true at once; gunner handling then takes precedence everywhere they
		// are read.
		isGunnerMode = (GameStateController.instance != null);
		isRoadMode = (H_GameStateController.instance != null);
		
		MonoInstance<UISwitcher>.instance.changeUI (this);
		if(isGunnerMode)
		{
			// gunner
			GameStateController.instance.isShowItemStore = true;
			GameStateController.instance.pauseGame();
		}
		else if(isRoadMode){
			// road to money
			H_GameStateController.instance.isShowItemStore = true;
			H_GameStateController.instance.pauseGame();
			refreshMoney (GameData.money);
		}
		refreshMoney(GameData.money);
	}
}
