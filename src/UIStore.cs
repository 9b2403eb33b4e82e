/*
 * Runs the in-game store screen. Each buy button sends one row of GameController.payhaoxin to
 * CytarenSdk.Instance.Pay and records that row number in the static _indexStore. When the SDK
 * raises OnPayScucess, payOnsuccess reads that number back to grant coins or a one-off upgrade.
 * UIStoreGetter wires its buttons to StoreButtonClick and SpecialProps through the static
 * instance, so this component's Awake has to run before the getter prefab is created. Showing the
 * store also brings up the shared UIHead above it and greys out upgrades already recorded in
 * PlayerPrefs.
 */
using UnityEngine;

public class UIStore : UIBase {
	public UIStoreGetter uiGetter;
    public int money;
    public static UIStore instance;
    /// <summary>
    /// Row of GameController.payhaoxin picked by the most recent buy click. It is static and
    /// overwritten on each click, so a success event grants whatever was clicked last. Values 0–5
    /// are coin packs, 6 is the car upgrade, 7 the weapon upgrade and 8 rockets.
    /// </summary>
    public static int _indexStore;
    protected void Awake()
    {
        // A second store instance does not replace the first; it only logs a warning.
        if (instance != null && instance != this)
        {
            Debug.LogWarning(instance.name + " instance should be singleton!");
        }
        else
        {
            instance = this;
        }
    }
    private void OnEnable()
    {
        // Removing first keeps the handler subscribed once, so a disable/enable cycle cannot grant
        // a purchase twice.
        CytarenSdk.OnPayScucess -= payOnsuccess;
        CytarenSdk.OnPayScucess += payOnsuccess;
    }
    private void OnDisable()
    {
        CytarenSdk.OnPayScucess -= payOnsuccess;
    }
    public override void hide()
    { 
        base.hide();
        Platform.hideFeatureView();
    }
    public override void hideImp()
    {
        base.hideImp();

        // The head bar is hidden along with the store only when the main menu is the visible
        // screen.
        if (UIMainMenu.instance != null && UIHead.instance != null && UIMainMenu.instance.uiGetter.gameObject.active == true)
        {
            UIHead.instance.hideImp();
        }
    }
    protected override void internalCreateUI()
    {
        GameObject uiRoot = creator.createUI(transform, prefabName);
        if (uiRoot != null)
        {
            uiGetter = uiRoot.GetComponent<UIStoreGetter>();
            uiRoot.transform.localPosition = new Vector3(0, 0, -35);
            uiRoot.transform.localScale = Vector3.one;
        }

    }
    protected override MonoBehaviour internalGetUIGetter()
    {
        return uiGetter;
    }
    protected override void internalSetUIGetterNull()
    {
        uiGetter = null;
    }
    /// <summary>
    /// Maps the two upgrade buttons to their fixed payhaoxin rows, 6 for the car and 7 for the
    /// weapon. Any other object passed in does nothing.
    /// </summary>
    public void SpecialProps(GameObject bt)
    {

        if (bt == uiGetter.btupcar)
        {
           
            _indexStore = 6;
            CytarenSdk.Instance.Pay(GameController.payhaoxin[6,0], GameController.payhaoxin[6,1], GameController.payhaoxin[6,2], GameController.payhaoxin[6,3]);
        }
        else if (bt == uiGetter.btupweapon)
        {
           _indexStore = 7;
           CytarenSdk.Instance.Pay(GameController.payhaoxin[7, 0], GameController.payhaoxin[7, 1], GameController.payhaoxin[7, 2], GameController.payhaoxin[7, 3]);
        }
    }

    public void StoreButtonClick(GameObject bt)
    {
        if (bt == uiGetter.btBack)
        {
            MonoInstance<UISwitcher>.instance.backToLastUI();
        }
        else
        {
            // A buy button's position in btBuyList is used both as the payhaoxin row and as
            // _indexStore. For example, the third button gives index 2. The loop stops at the
            // first match.
            for (int i = 0; i < uiGetter.btBuyList.Length; i++)
            {
                if (bt == uiGetter.btBuyList[i])
                {
                    _indexStore = i;
                    CytarenSdk.Instance.Pay(GameController.payhaoxin[i,0], GameController.payhaoxin[i, 1], GameController.payhaoxin[i, 2], GameController.payhaoxin[i, 3]);
                    break;
                }
            }
        }
    }
    /// <summary>
    /// The id argument is ignored; the grant depends only on _indexStore. Indexes 0–5 go to
    /// onSuccessBuyMoney, so clicking btBuyList[2] grants pack 2. Index 7 upgrades all weapons. An
    /// index above 8 grants nothing.
    /// </summary>
    private void payOnsuccess(string _Id)
    {
        if (_indexStore <=5)
        {
            GameController.onSuccessBuyMoney(_indexStore);
        }
        else
        {
         
            switch (_indexStore)
            {
                case 6:
                    GameController.UpgradeAllCarMaxLevel();
                    break;
                case 7:
                    GameController.UpgradeAllWeaponMaxLv();
                    break;
                case 8:
                    GameController.UpgradeAllRocketMaxAmounts();
                    break;
            }
        }

    }
    /// <summary>
    /// Parses a JSON result string. A "result" of "0" grants exactly as payOnsuccess does, and "1"
    /// or "2" change nothing.
    /// </summary>
    private void payResult(string result)
    {
        SFJSONObject tempValues = new SFJSONObject(result);

        string tempResult = (string)tempValues.get("result");

        string tempCustomParam = (string)tempValues.get("customParams");
        
        if (tempResult == "0")
        {
            if (_indexStore <= 5)
            {
                GameController.onSuccessBuyMoney(_indexStore);
            }
            else
            {

                switch (_indexStore)
                {
                    case 6:
                        GameController.UpgradeAllCarMaxLevel();
                        break;
                    case 7:
                        GameController.UpgradeAllWeaponMaxLv();
                        break;
                    case 8:
                        GameController.UpgradeAllRocketMaxAmounts();
                        break;
                }
            }
        }
        else if (tempResult == "1")
        {
        }
        else if (tempResult == "2")
        {
        }

    }
    protected void OnDestroy()
    {
        // Clears the static reference so getters and callers see that no store exists.
        instance = null;
    }
    protected override void onInternalUIInit()
    {
        base.onInternalUIInit();
        for (int i = 0; i < uiGetter.txtMoneyAddList.Length; i++)
        {
            // Labels each coin pack with its amount, so a COINS_ADD entry of 500 shows "x500".
            // Platform.COINS_ADD needs at least as many entries as txtMoneyAddList.
            uiGetter.txtMoneyAddList[i].text = "x" + Platform.COINS_ADD[i].ToString();
        }
    }

    /// <summary>
    /// A PlayerPrefs value of 1 under "UPWEAPON" or "UPCAR" marks that upgrade as owned. The
    /// button's collider is then turned off so it can no longer be clicked, its sprite is swapped
    /// in both the sprite and the button's normal state, and its label and icon change.
    /// </summary>
    public void updatePropBtn()
    {
        if (PlayerPrefs.GetInt("UPWEAPON", 0) == 1)
        {
            uiGetter.btupweapon.GetComponent<BoxCollider>().enabled = false;
            uiGetter.btupweapon.GetComponent<UISprite>().spriteName = "btn.chup2";
            uiGetter.btupweapon.GetComponent<UIButton>().normalSprite = "btn.chup2";
            uiGetter.upweapontext.text = "已购买";
            uiGetter.upweaponicon.SetActive(false);
        }

       

        if ( PlayerPrefs.GetInt("UPCAR", 0) == 1)
        {
            uiGetter.btupcar.GetComponent<BoxCollider>().enabled = false;
            uiGetter.btupcar.GetComponent<UISprite>().spriteName = "btn.chup2";
            uiGetter.btupcar.GetComponent<UIButton>().normalSprite = "btn.chup2";
            uiGetter.upcartext.text = "已购买";
            uiGetter.upcaricon.SetActive(false);
        }
       
    }
    public void refreshMoney(int _money)
    {
        // The value is kept even before the UI exists, so show can display it later through
        // refreshMoney(money).
        money = _money;

        if (uiGetter != null && uiGetter.txtMoney != null)
        {
            uiGetter.txtMoney.text = money.ToString();
        }
    }
    public override void show()
    {
        base.show();

        refreshMoney(money);
        Platform.showFeatureView();

        // While the shared UIHead exists, the store's own head object is hidden so only one head
        // bar is shown.
        if (UIHead.instance != null && uiGetter.ojHead != null)
        {
            uiGetter.ojHead.SetActiveRecursively(false);
        }

        // GameData.BInterface decides whether the gold bag panel is visible. When it is shown, its
        // state is refreshed.
        if (GameData.BInterface)
        {
            uiGetter.GoldBag.SetActive(true);
            GiftBagPage gift = uiGetter.GoldBag.GetComponent<GiftBagPage>();
            gift.UpdateState();
        }
        else
        {
            uiGetter.GoldBag.SetActive(false);
        }
    }
    public override void showImp()
    {
        base.showImp();

        if (UIHead.instance != null)
        {
            // The head is placed 10 depth units above the store so it draws on top and still takes
            // input.
            UIHead.instance.setUIDepth(uiDepth + 10);
            UIHead.instance.showImp();
            UIHead.instance.acceptInput();
        }
        updatePropBtn();
    }
    
}
