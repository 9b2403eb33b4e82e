/*
 * Holds the scene references for the wheel screen and connects its four buttons to
 * UILottery.onButtonClick. Awake reads UILottery.instance, so UILottery.Awake must have run first.
 * The per-slot arrays are indexed by the same slot index as UILottery.bonusList.
 */
using UnityEngine;

public class UILotteryGetter : MonoBehaviour
{
    public GameObject btStore;
    public GameObject btBack;
    public GameObject btOnceMore;
    public GameObject btClaim;
    
    public UILabel txtMoney;
    public UILabel txtOnceMorePrice;
    public UILabel txtResultNum;

    public UISprite imgResult;

    public GameObject ojReultHolderAll;
    public GameObject[] ojResultHolders;
    public UILabel[] txtResultNums;
    public UISprite imgWhat;
    public TextMesh[] txtBonusNum;
    public RotateTable rotateTable;
    

    public Texture[] texBonusList;
    public Renderer[] otherRenders;
    public Renderer[] rotateTablePlaneList;
    public Renderer[] itemIconRenders;
    public Renderer rotateTableLight;
    public Material matRotateTablePlaneClone;
    public Material matTxtBonusClone;

    public UILabel txtRemainCount;
    public UILabel txtTip;

    private void Awake()
    {
        // Every button routes to the single handler, which tells them apart by comparing the
        // clicked GameObject.
        UIBase.AddBtnDelegateEvent(btBack, new UIEventListener.VoidDelegate(UILottery.instance.onButtonClick));
        UIBase.AddBtnDelegateEvent(btClaim, new UIEventListener.VoidDelegate(UILottery.instance.onButtonClick));
        UIBase.AddBtnDelegateEvent(btOnceMore, new UIEventListener.VoidDelegate(UILottery.instance.onButtonClick));
        UIBase.AddBtnDelegateEvent(btStore, new UIEventListener.VoidDelegate(UILottery.instance.onButtonClick));
    }

    private void OnDestroy()
    {
        // A newly built delegate for the same target and method is equal to the one added in
        // Awake, which lets it match for removal.
        UIBase.RemoveBtnDelegateEvent(btBack, new UIEventListener.VoidDelegate(UILottery.instance.onButtonClick));
        UIBase.RemoveBtnDelegateEvent(btClaim, new UIEventListener.VoidDelegate(UILottery.instance.onButtonClick));
        UIBase.RemoveBtnDelegateEvent(btOnceMore, new UIEventListener.VoidDelegate(UILottery.instance.onButtonClick));
        UIBase.RemoveBtnDelegateEvent(btStore, new UIEventListener.VoidDelegate(UILottery.instance.onButtonClick));
    }
}
