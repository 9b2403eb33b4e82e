/*
 * Holds the item store prefab's widget references and, while enabled, binds its buy and close
 * buttons to UIItemStoreDialog.instance.onButtonClick and listens to CytarenSdk.OnPayScucess so an
 * SDK payment success calls success on the dialog.
 */
using UnityEngine;

public class UIItemStoreDialogGetter : MonoBehaviour {

	// ui name
	public GameObject[] btBuyList;
	public GameObject btCancel;
	public UILabel[] txtPriceList;
	public UILabel[] txtNumList;
	public UILabel txtMoney;
	public UISprite[] imgItemList;
	public Texture[] texItemList;
	public GameObject[] ojHealthBags;
	public GameObject[] ojHandGrenades;
	public GameObject[] ojLandmins;
	public UILabel[] txtHealthBagNumList;
	public UILabel[] txtHandGrenadeNumList;
	public UILabel[] txtLandmineNumList;
	public Animation[] animBuyHintList;
	public UILabel[] txtBuyHintNumList;
    public GameObject cancelmain;

	void OnEnable() {
        #region 代码触发还
        // Removing before adding keeps a single subscription of this handler however often the
        // object is enabled.
        CytarenSdk.OnPayScucess -= this.payOnsuccess;
        CytarenSdk.OnPayScucess += this.payOnsuccess;

		#endregion
		for (int i = 0; i < btBuyList.Length; i ++) {
			UIBase.AddBtnDelegateEvent(btBuyList[i], UIItemStoreDialog.instance.onButtonClick);
		}
		UIBase.AddBtnDelegateEvent(btCancel, UIItemStoreDialog.instance.onButtonClick);
	}

	#region 代码触发还
    //购买道具成功
    public void payOnsuccess(string _Id)
    {
		UIItemStoreDialog.instance.success();
    }
	#endregion

	void Awake () {

	}

	void OnDisable() {
        #region 代码触发还
        CytarenSdk.OnPayScucess -= this.payOnsuccess;
		#endregion
		for (int i = 0; i < btBuyList.Length; i ++) {
			UIBase.RemoveBtnDelegateEvent(btBuyList[i], UIItemStoreDialog.instance.onButtonClick);
		}
		UIBase.RemoveBtnDelegateEvent(btCancel, UIItemStoreDialog.instance.onButtonClick);
	}


	
}
