/*
 * Menu panel for picking an endless mode: it shows the best gunner wave and best highway distance,
 * and starting either mode sets GameController.gameMode and loads the next scene. The UI object is
 * built from a prefab by internalCreateUI, and its UIGameModeGetter supplies the buttons and
 * labels that OnEnable wires up and show fills in. hide saves all game data and hides the platform
 * feature view that show displays.
 */
using UnityEngine;

public class UIGameMode : UIBase
{
    public UIGameModeGetter uiGetter;

    public static UIGameMode instance;

    protected void Awake()
    {
        // The first instance wins; a later duplicate only logs a warning and does not replace it.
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
        Platform.hideFeatureView();
        GameData.saveAllData();
    }

    protected override void internalCreateUI()
    {
        // If createUI returns null, uiGetter stays unchanged, and OnEnable and show will then
        // dereference it.
        GameObject uiObject = this.creator.createUI(base.transform, this.prefabName);
        if (uiObject != null)
        {
            this.uiGetter = uiObject.GetComponent<UIGameModeGetter>();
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

    /// <summary>
    /// Requires uiGetter to be set before the component is enabled, because every button is read
    /// from it.
    /// </summary>
    private void OnEnable()
    {
        UIBase.AddBtnDelegateEvent(this.uiGetter.btEndless_G, btn_btEndless_G);
        UIBase.AddBtnDelegateEvent(this.uiGetter.btEndless_H, btn_btEndless_H);
        UIBase.AddBtnDelegateEvent(this.uiGetter.btncancel, btn_Cancel);
    }

    private void OnDisable()
    {
        UIBase.RemoveBtnDelegateEvent(this.uiGetter.btEndless_G, btn_btEndless_G);
        UIBase.RemoveBtnDelegateEvent(this.uiGetter.btEndless_H, btn_btEndless_H);
    }

    private void OnDestroy()
    {
        instance = null;
    }

    private void btn_btEndless_G(GameObject btn)
    {
        // The mode and out-mode flag are set before loadNextScene so the loaded scene can read
        // them.
        GameController.mainMenuOutMode = 2;
        GameController.gameMode = GameMode.ENDLESS_G;
        GameController.loadNextScene();
    }

    private void btn_Cancel(GameObject btn)
    {
        MonoInstance<UISwitcher>.instance.backToLastUI();
    }

    private void btn_btEndless_H(GameObject btn)
    {
        GameController.mainMenuOutMode = 2;
        GameController.gameMode = GameMode.ENDLESS_H;
        GameController.loadNextScene();
    }

    /// <summary>
    /// Path for MyButton clicks; it applies the same mode selection as the two delegate handlers.
    /// </summary>
    public override void onButtonClick(MyButton bt)
    {
        base.onButtonClick(bt);
        if (bt == this.uiGetter.btEndless_G)
        {
            GameController.mainMenuOutMode = 2;
            GameController.gameMode = GameMode.ENDLESS_G;
            GameController.loadNextScene();
        }
        else if (bt == this.uiGetter.btEndless_H)
        {
            GameController.mainMenuOutMode = 2;
            GameController.gameMode = GameMode.ENDLESS_H;
            GameController.loadNextScene();
        }
    }

    public override void show()
    {
        base.show();
        Platform.showFeatureView();
        // With 12 max waves the gunner label becomes the best title, ": ", the th text, " 12 ",
        // then the wave text.
        string bestTitle = GameTextDes.Instance.text_title_best + ": ";
        this.uiGetter.txtRecordGunner.text = bestTitle + GameTextDes.Instance.text_title_th + " " + GameData.endless_G_max_waves + " " + GameTextDes.Instance.text_title_wave;
        this.uiGetter.txtRecordHighway.text = bestTitle + H_UIPlaying.distance2Str(GameData.endless_H_max_distance);
        MonoInstance<TutorialController>.instance.onUIModeEnter();
    }

    public override void showImp()
    {
        base.showImp();
        UIHead.instance.showImp();
    }
}
