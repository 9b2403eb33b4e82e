/*
 * Holds the confirmation dialog's widgets and, for revive dialogs only, listens for payment
 * success. A caller sets the static d_type, for example through SetFuHuoType, before the dialog
 * becomes active. OnEnable subscribes Onsuccesspay only when d_type equals TYPE_FUHUO. OnDisable
 * unsubscribes and resets d_type to -1, so every later revive dialog has to set the type again.
 */
using UnityEngine;
public class UISureDialogGetter : MonoBehaviour {
    public const int TYPE_FUHUO = 1;
    public GameObject btOk;
    public GameObject btCancel;
    public UILabel txtDescribe;
    public GameObject btCancel2;
    public GameObject cancel2Obj;
    public GameObject Saveme;
    public UILabel SureLabel;
    public GameObject title;
    public GameObject ExchangeOBJ;


    public static int d_type = -1;

    private void OnEnable()
    {
        if (d_type == TYPE_FUHUO)
        {
            CytarenSdk.OnPayScucess -= Onsuccesspay;
            CytarenSdk.OnPayScucess += Onsuccesspay;
        }
    }
    private void OnDisable()
    {
        if (d_type == TYPE_FUHUO)
        {
            CytarenSdk.OnPayScucess -= Onsuccesspay;
        }
        d_type = -1;
    }
    public static void SetFuHuoType()
    {
        SetDType(TYPE_FUHUO);
    }

    public static void SetDType(int _type)
    {
        d_type = _type;
    }
    /// <summary>
    /// On a paid revive, resumes whichever game state controller exists, adds 10 of each of three
    /// item kinds and saves. Counts shown on the playing HUD include each controller's pending
    /// additions.
    /// </summary>
    void Onsuccesspay(string strID)
    {
        if (MonoInstance<GameStateController>.instance != null)
        {
            MonoInstance<GameStateController>.instance.continueGame();
            GameController.AddItems(10, 10, 10);
            GameData.saveAllData();

            if (UIPlaying.instance != null)
            {
                UIPlaying.instance.refreshLandmineNum(GameData.landmines + MonoInstance<GameStateController>.instance.landminesAdd);
                UIPlaying.instance.refreshHandGrenadeNum(GameData.handGrenades + MonoInstance<GameStateController>.instance.handGrenadesAdd);
                UIPlaying.instance.refreshHealthBagNum(GameData.healthBags + MonoInstance<GameStateController>.instance.healthBagsAdd);
            }
        }
        if (MonoInstance<H_GameStateController>.instance != null)
        {
            MonoInstance<H_GameStateController>.instance.continueGame();
            GameController.AddItems(10, 10, 10);
            GameData.saveAllData();
        }

        if (H_UIPlaying.instance != null)
        {
            H_UIPlaying.instance.refreshHealthBagNum(GameData.healthBags);
        }
    }
}
