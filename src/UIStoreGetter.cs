/*
 * Holds the store prefab's widgets and binds its buttons to the singleton UIStore as soon as the
 * prefab wakes. Awake and OnDestroy register and remove the same handler pairs through
 * UIStore.instance, so that instance must be set for the whole life of this object.
 * GameData.BInterface also chooses the buttons' hit areas.
 */
using UnityEngine;

public class UIStoreGetter : UIBase {
    public GameObject ojHead;
    public GameObject btBack;
    public UILabel txtMoney;
    public GameObject[] btBuyList;
    public UILabel[] txtMoneyAddList;

    public GameObject btupweapon;
    public UILabel upweapontext;
    public GameObject upweaponicon;

    public GameObject btupcar;
    public UILabel upcartext;
    public GameObject upcaricon;

    public GameObject GoldBag;


	void Awake () {

        // Every buy button and the back button share StoreButtonClick, which tells them apart by
        // the object clicked. The two upgrade buttons share SpecialProps.
        for (int i = 0; i < btBuyList.Length; i++)
        {
            AddBtnDelegateEvent(btBuyList[i], UIStore.instance.StoreButtonClick);

        }
        AddBtnDelegateEvent(btupweapon, UIStore.instance.SpecialProps);
        AddBtnDelegateEvent(btupcar, UIStore.instance.SpecialProps);


        // In the BInterface layout, each purchase button gets a wide 900×180 hit box shifted 320
        // units left, so a whole row responds to a tap. Otherwise the box shrinks to a 188×92 area
        // centred on the button.
        if (GameData.BInterface)
        {
            for (int i = 0; i < btBuyList.Length; i++)
            {
                btBuyList[i].transform.GetComponent<BoxCollider>().size = new Vector3(900, 180, 0);
                btBuyList[i].transform.GetComponent<BoxCollider>().center = new Vector3(-320, 0, 0);
            }
            btupweapon.transform.GetComponent<BoxCollider>().size = new Vector3(900, 180, 0);
            btupweapon.transform.GetComponent<BoxCollider>().center = new Vector3(-320, 0, 0);

            btupcar.transform.GetComponent<BoxCollider>().size = new Vector3(900, 180, 0);
            btupcar.transform.GetComponent<BoxCollider>().center = new Vector3(-320, 0, 0);
        }
        else
        {
            for (int i = 0; i < btBuyList.Length; i++)
            {
                btBuyList[i].transform.GetComponent<BoxCollider>().size = new Vector3(188, 92, 0);
                btBuyList[i].transform.GetComponent<BoxCollider>().center = Vector3.zero;
            }
            btupweapon.transform.GetComponent<BoxCollider>().size = new Vector3(188, 92, 0);
            btupweapon.transform.GetComponent<BoxCollider>().center = Vector3.zero;

            btupcar.transform.GetComponent<BoxCollider>().size = new Vector3(188, 92, 0);
            btupcar.transform.GetComponent<BoxCollider>().center = Vector3.zero;
        }
        AddBtnDelegateEvent(btBack, UIStore.instance.StoreButtonClick);
    }
    void OnDestroy()
    {
        // Removes the handlers added in Awake, with the same delegates, so a destroyed prefab
        // leaves no handlers bound to the store.
        for (int i = 0; i < btBuyList.Length; i++)
        {
            RemoveBtnDelegateEvent(btBuyList[i], UIStore.instance.StoreButtonClick);

        }
        RemoveBtnDelegateEvent(btBack, UIStore.instance.StoreButtonClick);

        RemoveBtnDelegateEvent(btupweapon, UIStore.instance.SpecialProps);

        RemoveBtnDelegateEvent(btupcar, UIStore.instance.SpecialProps);
    }
}
