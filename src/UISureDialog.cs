/*
 * Runs a singleton confirmation dialog used for both plain confirms and purchase or "save me"
 * prompts. showSureDialog keeps one MyButton callback that onButtonClick forwards to.
 * showSureDialog1 and showSureDialog2 instead switch to the dialog, rearrange its widgets by
 * purpose and by GameData.BInterface, then register a UIEventListener delegate on its OK and both
 * cancel buttons. Those registrations stay until DestoryShowDialog is called with the same
 * delegate, so each show should be paired with that call.
 */
using UnityEngine;

public class UISureDialog : UIDialogBase {
    public const int TYPE_FUHUO = 1;
    public UISureDialogGetter uiGetter;
    private MyButton.ButtonEvent btEvent;
    public static UISureDialog instance;
    public int btnindex;
    public static int d_type = -1;
    protected void Awake()
    {
        // A duplicate dialog keeps the existing instance and only logs a warning.
        if (instance != null && instance != this)
        {
            Debug.LogWarning(instance.name + " instance should be singleton!");
        }
        else
        {
            instance = this;
        }
    }

    public override void hide()
    {
        base.hide();
    }

    protected override void internalCreateUI()
    {
        GameObject uiRoot = creator.createUI(transform, prefabName);
        if (uiRoot != null)
        {
            uiGetter = uiRoot.GetComponent<UISureDialogGetter>();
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
    /// After base handling, forwards every click to the callback from the latest showSureDialog
    /// call. Nothing is forwarded before one has been set.
    /// </summary>
    public override void onButtonClick(MyButton bt)
    {
        base.onButtonClick(bt);

        if (btEvent != null)
        {
         
            btEvent(bt);
        }
    }

    protected void OnDestroy()
    {
        instance = null;
    }
    /// <summary>
    /// The UI switch comes before uiGetter is touched, since uiGetter is only assigned in
    /// internalCreateUI. The callback replaces any earlier one.
    /// </summary>
    public void showSureDialog(string strDescribe, MyButton.ButtonEvent e, bool _isDialog)
    {
        isDialog = _isDialog;
        MonoInstance<UISwitcher>.instance.changeUI(this);
        uiGetter.txtDescribe.text = strDescribe;

        btEvent = e;
    }
    public void showSureDialogSave()
    {

    }

    /// <summary>
    /// index is kept in btnindex for later use. With _issaveme the "save me" layout is used, but
    /// only if the prefab has a Saveme object. Otherwise BInterface picks between a claim layout,
    /// where OK covers a 3000×3000 area and close moves top-left, and a buy layout with a 139×51 OK
    /// button and the second cancel button shown. In every case e is then attached to all three
    /// buttons.
    /// </summary>
    public void showSureDialog2(string strDescribe, UIEventListener.VoidDelegate e, bool _isDialog,bool _issaveme,int index,bool _ispurchertype)
    {
        btnindex = index;
        isDialog = _isDialog;
        MonoInstance<UISwitcher>.instance.changeUI(this);
        uiGetter.txtDescribe.text = strDescribe;

        if (uiGetter.ExchangeOBJ != null)
        {
            // The exchange panel is always hidden in this variant.
            uiGetter.ExchangeOBJ.SetActive(false);
        } 
        if (_issaveme)
        {
            if (uiGetter.Saveme != null)
            {
                uiGetter.btCancel2.SetActive(false);
                uiGetter.Saveme.SetActive(true);
                if (uiGetter.title != null)
                {
                    uiGetter.title.SetActive(false);
                }
                // In save-me mode the description moves down and left and shrinks to size 28 to
                // sit beside the Saveme artwork.
                uiGetter.txtDescribe.transform.localPosition = new Vector3(-237, -100, 0);
                uiGetter.txtDescribe.fontSize = 28;
                if (GameData.BInterface)
                {
                    uiGetter.btOk.transform.GetComponent<BoxCollider>().size = new Vector3(1500, 800, 0);
                    uiGetter.btOk.transform.GetComponent<BoxCollider>().center = new Vector3(-250, 180, 0);
                    uiGetter.btCancel.transform.localPosition = new Vector3(-416,222,0);
                    uiGetter.SureLabel.text = "领取";
                    uiGetter.btCancel.transform.GetComponent<UIButton>().normalSprite = "btn_closed2";
                    uiGetter.btCancel.transform.GetComponent<UISprite>().spriteName = "btn_closed2";
                    uiGetter.btCancel.transform.GetComponent<UISprite>().MakePixelPerfect();
                }
                else
                {
                    uiGetter.btOk.transform.GetComponent<BoxCollider>().size = new Vector3(139, 51, 0);
                    uiGetter.btOk.transform.GetComponent<BoxCollider>().center = Vector3.zero;
                    uiGetter.btCancel.transform.localPosition = new Vector3(384.3f,223.8f);
                    uiGetter.SureLabel.text = "购买";
                    uiGetter.btCancel.transform.GetComponent<UIButton>().normalSprite = "btn_closed";
                    uiGetter.btCancel.transform.GetComponent<UISprite>().spriteName = "btn_closed";
                    uiGetter.btCancel.transform.GetComponent<UISprite>().MakePixelPerfect();
                }
            }
            
        }
        else
        {
            if (GameData.BInterface)
            {
                uiGetter.btCancel2.SetActive(false);
                uiGetter.btOk.transform.GetComponent<BoxCollider>().size = new Vector3(3000, 3000, 0);

                uiGetter.btCancel.transform.localPosition = new Vector3(-416, 222, 0);
                uiGetter.btOk.transform.localPosition = new Vector3(0, -180, 0);
                uiGetter.SureLabel.text = "领取";
                uiGetter.btCancel.transform.GetComponent<UIButton>().normalSprite = "btn_closed2";
                uiGetter.btCancel.transform.GetComponent<UISprite>().spriteName = "btn_closed2";
                uiGetter.btCancel.transform.GetComponent<UISprite>().MakePixelPerfect();
            }
            else
            {
                uiGetter.btCancel2.SetActive(true);
                uiGetter.btOk.transform.GetComponent<BoxCollider>().size = new Vector3(139, 51, 0);

                uiGetter.btCancel.transform.localPosition = new Vector3(383, 223, 0);
                uiGetter.btOk.transform.localPosition = new Vector3(220, -180, 0);
                uiGetter.SureLabel.text = "购买";
                uiGetter.btCancel.transform.GetComponent<UIButton>().normalSprite = "btn_closed";
                uiGetter.btCancel.transform.GetComponent<UISprite>().spriteName = "btn_closed";
                uiGetter.btCancel.transform.GetComponent<UISprite>().MakePixelPerfect();
            }
              

            if (uiGetter.SureLabel != null)
            {
            }

            if (uiGetter.Saveme != null)
            {
                uiGetter.Saveme.SetActive(false);
                if (uiGetter.title != null)
                {
                    uiGetter.title.SetActive(true);
                }
                // Restores the standard centred description at size 40 and the title, which
                // save-me mode hides.
                uiGetter.txtDescribe.transform.localPosition = new Vector3(0, 30, 0);
                uiGetter.txtDescribe.fontSize = 40;

                if (GameData.BInterface)
                {
                    uiGetter.btCancel2.SetActive(false);
                }
                else
                {
                    uiGetter.btCancel2.SetActive(true);
                }
                AddBtnDelegateEvent(uiGetter.btCancel2, e);
            }
        }
       
        AddBtnDelegateEvent(uiGetter.btCancel2, e);
        AddBtnDelegateEvent(uiGetter.btCancel, e);
        AddBtnDelegateEvent(uiGetter.btOk, e);
    }
    /// <summary>
    /// Like showSureDialog2, but first moves OK to x = 200 at its current height and sets a 250×100
    /// hit box. B_Change replaces that box in the save-me branch and for purchase prompts. A
    /// non-purchase prompt sets the OK label to a plain confirm text instead.
    /// </summary>
    public void showSureDialog1(string strDescribe, UIEventListener.VoidDelegate e, bool _isDialog,bool _issaveme,bool _ispurchertype)
    {
        isDialog = _isDialog;
        MonoInstance<UISwitcher>.instance.changeUI(this);
        uiGetter.txtDescribe.text = strDescribe;
        uiGetter.btOk.transform.localPosition = new Vector3(200, uiGetter.btOk.transform.localPosition.y, 0);
        uiGetter.btOk.transform.GetComponent<BoxCollider>().size = new Vector3(250, 100);
        if (uiGetter.ExchangeOBJ != null)
        {
            uiGetter.ExchangeOBJ.SetActive(false);
        }
        if (_issaveme)
        {
            if (uiGetter.Saveme != null)
            {
                uiGetter.btCancel2.SetActive(false);
                uiGetter.Saveme.SetActive(true);
                if (uiGetter.title != null)
                {
                    uiGetter.title.SetActive(false);
                }
                uiGetter.txtDescribe.transform.localPosition = new Vector3(-237, -100, 0);
                uiGetter.txtDescribe.fontSize = 28;
                B_Change();
            }
        }
        else
        {
            if (uiGetter.SureLabel != null)
            {
                if (_ispurchertype)
                {
                    B_Change();
                    // The exchange panel appears only for purchase prompts in the BInterface
                    // layout, and otherwise is hidden.
                    if (uiGetter.ExchangeOBJ != null && GameData.BInterface)
                    {
                        uiGetter.ExchangeOBJ.SetActive(true);
                    }
                    else if (uiGetter.ExchangeOBJ != null)
                    {
                        uiGetter.ExchangeOBJ.SetActive(false);
                    }
                }
                else
                {
                    uiGetter.SureLabel.text = "确定";
                }
            }
            if (uiGetter.Saveme != null)
            {
                uiGetter.Saveme.SetActive(false);
                if (uiGetter.title != null)
                {
                    uiGetter.title.SetActive(true);
                }
                // The description's position and size and the second cancel button follow
                // BInterface. For example, the non-BInterface layout centres the text at size 30
                // and shows the extra cancel button.
                if (!GameData.BInterface)
                {
                    uiGetter.txtDescribe.transform.localPosition = new Vector3(0, 0, 0);
                    uiGetter.txtDescribe.fontSize = 30;
                    uiGetter.btCancel2.SetActive(true);
                }
                else
                {
                    uiGetter.txtDescribe.transform.localPosition = new Vector3(0, -100, 0);
                    uiGetter.txtDescribe.fontSize = 28;
                    uiGetter.btCancel2.SetActive(false);
                }
              
            }
        }

        AddBtnDelegateEvent(uiGetter.btCancel2, e);
        AddBtnDelegateEvent(uiGetter.btCancel, e);
        AddBtnDelegateEvent(uiGetter.btOk, e);
    }
    /// <summary>
    /// Sets OK and close for the current layout. With BInterface, OK gets a 1500×800 hit box offset
    /// by (-250, 180), close moves to (-416, 222) with the "btn_closed2" sprite, and the label
    /// reads the claim text. Otherwise OK is 139×51 and centred, close sits at (384.3, 223.8) with
    /// "btn_closed", and the label reads the buy text. Needs SureLabel to be set.
    /// </summary>
    public void B_Change()
    {
        if (GameData.BInterface)
        {
            uiGetter.btOk.transform.GetComponent<BoxCollider>().size = new Vector3(1500, 800, 0);
            uiGetter.btOk.transform.GetComponent<BoxCollider>().center = new Vector3(-250, 180, 0);
            uiGetter.btCancel.transform.localPosition = new Vector3(-416, 222, 0);
            uiGetter.SureLabel.text = "领取";
            uiGetter.btCancel.transform.GetComponent<UIButton>().normalSprite = "btn_closed2";
            uiGetter.btCancel.transform.GetComponent<UISprite>().spriteName = "btn_closed2";
            uiGetter.btCancel.transform.GetComponent<UISprite>().MakePixelPerfect();
        } 
        else
        {
            uiGetter.btOk.transform.GetComponent<BoxCollider>().size = new Vector3(139, 51, 0);
            uiGetter.btOk.transform.GetComponent<BoxCollider>().center = Vector3.zero;
            uiGetter.btCancel.transform.localPosition = new Vector3(384.3f, 223.8f);
            uiGetter.SureLabel.text = "购买";
            uiGetter.btCancel.transform.GetComponent<UIButton>().normalSprite = "btn_closed";
            uiGetter.btCancel.transform.GetComponent<UISprite>().spriteName = "btn_closed";
            uiGetter.btCancel.transform.GetComponent<UISprite>().MakePixelPerfect();
        }
    }
    /// <summary>
    /// Removes e from the same three buttons that the show methods register it on.
    /// </summary>
    public void DestoryShowDialog(UIEventListener.VoidDelegate e)
    {
        RemoveBtnDelegateEvent(uiGetter.btCancel, e);
        RemoveBtnDelegateEvent(uiGetter.btOk, e);
        RemoveBtnDelegateEvent(uiGetter.btCancel2, e);
    }

}
