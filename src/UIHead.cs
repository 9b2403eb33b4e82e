/*
 * Top bar showing coins, hand grenades and landmines, with store, back, grenade and landmine
 * buttons that all go through Event_head. Awake makes the singleton and binds the buttons, so
 * uiGetter must already be assigned there. The refresh methods remember the passed count but
 * display the current GameData value; showImp replays them and hides the tip panel.
 */
using UnityEngine;

public class UIHead : UIBase
{
    public UIHeadGetter uiGetter;

    private int coins;

    public static UIHead instance;

    private int grenades;
    private int landmines;

    /// <summary>
    /// Keeps the first instance; a duplicate only logs a warning, yet still binds its own buttons
    /// below.
    /// </summary>
    protected void Awake()
    {
        if (instance != null && instance != this)
        {
            Debug.LogWarning(instance.name + " instance should be singleton!");
        }
        else
        {
            instance = this;
        }

        UIBase.AddBtnDelegateEvent(this.uiGetter.btStore, Event_head);
        UIBase.AddBtnDelegateEvent(this.uiGetter.btBack, Event_head);
        UIBase.AddBtnDelegateEvent(this.uiGetter.btgrenade, Event_head);
        UIBase.AddBtnDelegateEvent(this.uiGetter.btlandmine, Event_head);
    }

    /// <summary>
    /// The checks are separate ifs, not else-ifs, so in the carport scene a click is forwarded to
    /// P_GameStateController and then also gets its own store, back or item handling.
    /// </summary>
    private void Event_head(GameObject bt)
    {
        if (MonoInstance<P_GameStateController>.instance != null && IsCarShop())
        {
            MonoInstance<P_GameStateController>.instance.HeadbtClick(bt);
        }

        // Skips opening the store when it is already the current UI; isDialog is cleared so the
        // store opens as a full page.
        if (bt == uiGetter.btStore && MonoInstance<UISwitcher>.instance.getCurrentUI(true) != UIStore.instance)
        {
            UIStore.instance.isDialog = false;
            MonoInstance<UISwitcher>.instance.changeUI(UIStore.instance);
        }

        if (bt == uiGetter.btBack)
        {
            MonoInstance<UISwitcher>.instance.backToLastUI();
        }

        //添加道具
        if (bt == uiGetter.btgrenade)
        {
            // Items can only be bought once unlockedMission is at least 1; otherwise the tip
            // panel's "Anim/label" child gets a message and the panel is shown.
            if (GameData.unlockedMission < 1)
            {
                uiGetter.Tipmsg.transform.FindChild("Anim/label").GetComponent<UILabel>().text = "完成第一个任务才可以购买道具哦!";
                uiGetter.Tipmsg.SetActive(true);
            }
            else
            {
                UIItemStoreDialog.instance.mainpageshow(ItemType.HAND_GRENADE);
            }
        }

        if (bt == uiGetter.btlandmine)
        {
            if (GameData.unlockedMission < 1)
            {
                uiGetter.Tipmsg.transform.FindChild("Anim/label").GetComponent<UILabel>().text = "完成第一个任务才可以购买道具哦!";
                uiGetter.Tipmsg.SetActive(true);
            }
            else
            {
                UIItemStoreDialog.instance.mainpageshow(ItemType.LANDMINE);
            }
        }
    }

    protected override void internalCreateUI()
    {
        GameObject uiObject = this.creator.createUI(base.transform, this.prefabName);
        if (uiObject != null)
        {
            this.uiGetter = uiObject.GetComponent<UIHeadGetter>();
        }
    }

    protected override MonoBehaviour internalGetUIGetter()
    {
        return this.uiGetter;
    }

    protected override void internalSetUIGetterNull()
    {
        this.uiGetter = null;
    }

    private void OnEnable()
    {
        uiGetter.Tipmsg.SetActive(false);
    }

    private void OnDisabled()
    {
        UIBase.RemoveBtnDelegateEvent(this.uiGetter.btStore, Event_head);

        UIBase.RemoveBtnDelegateEvent(this.uiGetter.btBack, Event_head);
    }

    protected void OnDestroy()
    {
        instance = null;
    }

    /// <summary>
    /// The label shows GameData.money, not _coins; the parameter only updates the stored field that
    /// showImp passes back in.
    /// </summary>
    public void refreshMoney(int _coins)
    {
        coins = _coins;
        if (uiGetter != null)
        {
            uiGetter.txtCoins.text = GameData.money.ToString();
        }
    }

    //刷新手榴弹
    public void refreshgrenade(int _grenade)
    {
        grenades = _grenade;
        if (uiGetter != null)
        {
            uiGetter.txtGrenades.text = GameData.handGrenades.ToString();
        }
    }

    //刷新地雷
    public void refreshlandmine(int _landmine)
    {
        landmines = _landmine;
        if (uiGetter != null)
        {
            uiGetter.txtlandmines.text = GameData.landmines.ToString();
        }
    }

    /// <summary>
    /// Refreshes all three counters after the base show and hides any tip left visible from a
    /// previous click.
    /// </summary>
    public override void showImp()
    {
        base.showImp();
        refreshMoney(coins);
        refreshgrenade(grenades);
        refreshlandmine(landmines);
        uiGetter.Tipmsg.SetActive(false);
    }

    /// <summary>
    /// Compares the loaded scene name exactly, so the match is case-sensitive.
    /// </summary>
    private bool IsCarShop()
    {
        return Application.loadedLevelName.Equals("2_carport");
    }
}
