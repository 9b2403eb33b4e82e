/*
 * Drives the pre-mission screen: the task list, a night vision panel that swaps with the play
 * button, a title, and a gift bag offer shown at random. Setter methods cache their input and
 * touch the widgets only when the UI exists, and show() replays the cache so a rebuilt prefab
 * matches. UIPrepareGetter holds the widget references and, depending on game mode and mission,
 * binds the play and night vision buttons to either GameStateController or H_GameStateController.
 */
using UnityEngine;

public class UIPrepare : UIBase
{
public UIPrepareGetter uiGetter;


/// <summary>
/// Cached by refreshTasks and replayed in show().
/// </summary>
private string[] taskConditions;
private string[] taskNames;
private bool isTaskEnable = true;

/// <summary>
/// Applied by show() through enableNightVision.
/// </summary>
public bool isShowNightVision;
public static UIPrepare instance;
    #region [UIPrepare part   event   start]

    public void Awake()
    {
        // Keeps the first registered instance; a later duplicate only logs a warning.
        if (instance != null && instance != this)
        {
            Debug.LogWarning(instance.name + " instance should be singleton!");
        }
        else
        {
            instance = this;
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

    protected override void internalCreateUI()
    {
      
        GameObject upe = this.creator.createUI(transform, prefabName);
        if (upe != null)
        {
            uiGetter = upe.GetComponent<UIPrepareGetter>();
        }
        // After creation the prefab is reset to the local origin at unit scale under this
        // transform.
        upe.transform.localPosition = Vector3.zero;
        upe.transform.localScale = Vector3.one;
    }
    #endregion



    protected override void onInternalUIInit()
    {
        base.onInternalUIInit();

    }

    /// <summary>
    /// the function  use for task hint , lose radio  
    /// </summary>
    /// <param name="names"></param>
    /// <param name="conditions"></param>
    public void refreshTasks(string[] names, string[] conditions)
    {
        taskNames = names;
        taskConditions = conditions;
        // Null names skip the widgets; otherwise both arrays must hold at least as many entries as
        // there are name labels, and conditions are indexed in step with names.
        if (uiGetter != null && names != null)
        {
            for (int i = 0; i < uiGetter.txtTaskNames.Length; i++)
            {
                uiGetter.txtTaskNames[i].text = names[i];
                uiGetter.txtTaskConditions[i].text = conditions[i];
            }
        }
    }

    public void enableTasksView(bool isEnabled)
    {
        this.isTaskEnable = isEnabled;
        if (uiGetter != null)
        {
            uiGetter.ojTasks.SetActiveRecursively(isTaskEnable);
        }
    }


    public void enableNightVision(bool isEnable)
    {
        this.isShowNightVision = isEnable;
        if (uiGetter != null)
        {
            // The night vision panel and the play button never show together: turning one on turns
            // the other off.
            if (isShowNightVision)
            {
                uiGetter.ojNightVision.SetActiveRecursively(true);
                uiGetter.btPlay.gameObject.active = false;
            }
            else
            {
                uiGetter.ojNightVision.SetActiveRecursively(false);
                uiGetter.btPlay.gameObject.active = true;
            }
        }
    }
    public void Start()
    {
        base.Start();
    }
   

    public override void hide()
    {
        base.hide();
    }
    public override void show()
    {
        base.show();
        enableTasksView(isTaskEnable);
        refreshTasks(taskNames, taskConditions);
        uiGetter.txtTitle.text = "当前任务";
        enableNightVision(isShowNightVision);
        // Random.Range with int bounds excludes 100, so roll is 0..99 and roll > 50 passes for 49
        // of 100 values; the gift bag also needs GameData.BInterface and more than one unlocked
        // mission.
        int roll = Random.Range(0, 100);
        if (GameData.BInterface && roll > 50 && GameData.unlockedMission > 1)
        {
            uiGetter.GoldBag.SetActive(true);
            GiftBagPage _goldBagObj = uiGetter.GoldBag.GetComponent<GiftBagPage>();
            // The gift bag page refreshes its own state each time it is shown.
            _goldBagObj.UpdateState();
        }
        else
        {
            uiGetter.GoldBag.SetActive(false);
        }
        
    }
    public void OnDestroy()
    {
        instance = null;
    }
    #region PrepareUIInit
    #endregion 
       
}///end class



public class UIPrepareGetter : MonoBehaviour {

	public GameObject btPlay;
	public GameObject ojTasks;
	public UILabel[] txtTaskNames;
	public UILabel[] txtTaskConditions;
	public UILabel txtTitle;
    public GameObject ojNightVision;
    public GameObject btNightVision;
    public GameObject GoldBag;
    private void Awake()
    {
        Debug.Log("mode="+GameController.gameMode);
        // Endless G and gunner missions bind to GameStateController; endless H and every other
        // mission bind to H_GameStateController.
        if (GameController.gameMode == GameMode.ENDLESS_G || GameController.gameMode == GameMode.ENDLESS_H)
        {
               if (GameController.gameMode == GameMode.ENDLESS_G)
               	{
           			 UIBase.AddBtnDelegateEvent(btPlay, new UIEventListener.VoidDelegate(MonoInstance<GameStateController>.instance.UIbuttonClick));
         			   UIBase.AddBtnDelegateEvent(btNightVision, new UIEventListener.VoidDelegate(MonoInstance<GameStateController>.instance.UIbuttonClick));
       		 }
          		 else
       			{
       				 UIBase.AddBtnDelegateEvent(btPlay, new UIEventListener.VoidDelegate(MonoInstance<H_GameStateController>.instance.UIbuttonClick));
        				UIBase.AddBtnDelegateEvent(btNightVision, new UIEventListener.VoidDelegate(MonoInstance<H_GameStateController>.instance.UIbuttonClick));
       			}
        }
        else if (GameController.isMissionGunner(GameData.currentMission))
        {
            UIBase.AddBtnDelegateEvent(btPlay, new UIEventListener.VoidDelegate(MonoInstance<GameStateController>.instance.UIbuttonClick));
            UIBase.AddBtnDelegateEvent(btNightVision, new UIEventListener.VoidDelegate(MonoInstance<GameStateController>.instance.UIbuttonClick));
        }
        else
        {
            UIBase.AddBtnDelegateEvent(btPlay, new UIEventListener.VoidDelegate(MonoInstance<H_GameStateController>.instance.UIbuttonClick));
            UIBase.AddBtnDelegateEvent(btNightVision, new UIEventListener.VoidDelegate(MonoInstance<H_GameStateController>.instance.UIbuttonClick));
        }

        // Activates the play button's child label.
        btPlay.GetComponentInChildren<UILabel>().gameObject.SetActive(true);

    }
    private void OnDestroy()
    {
        // Mirrors the branching in Awake so handlers are removed from the same controller they
        // were added to; the two blocks must change together.
        if (GameController.gameMode == GameMode.ENDLESS_G || GameController.gameMode == GameMode.ENDLESS_H)
        {
            if (GameController.gameMode == GameMode.ENDLESS_G)
            {
                UIBase.RemoveBtnDelegateEvent(btPlay, new UIEventListener.VoidDelegate(MonoInstance<GameStateController>.GetInstance().UIbuttonClick));
                UIBase.RemoveBtnDelegateEvent(btNightVision, new UIEventListener.VoidDelegate(MonoInstance<GameStateController>.GetInstance().UIbuttonClick));
            }
            else
            {
                UIBase.RemoveBtnDelegateEvent(btPlay, new UIEventListener.VoidDelegate(MonoInstance<H_GameStateController>.GetInstance().UIbuttonClick));
                UIBase.RemoveBtnDelegateEvent(btNightVision, new UIEventListener.VoidDelegate(MonoInstance<H_GameStateController>.GetInstance().UIbuttonClick));
            }
        }
        else if (GameController.isMissionGunner(GameData.currentMission))
        {
            UIBase.RemoveBtnDelegateEvent(btPlay, new UIEventListener.VoidDelegate(MonoInstance<GameStateController>.GetInstance().UIbuttonClick));
            UIBase.RemoveBtnDelegateEvent(btNightVision, new UIEventListener.VoidDelegate(MonoInstance<GameStateController>.GetInstance().UIbuttonClick));
        }
        else
        {
            UIBase.RemoveBtnDelegateEvent(btPlay, new UIEventListener.VoidDelegate(MonoInstance<H_GameStateController>.GetInstance().UIbuttonClick));
            UIBase.RemoveBtnDelegateEvent(btNightVision, new UIEventListener.VoidDelegate(MonoInstance<H_GameStateController>.GetInstance().UIbuttonClick));
        }
    }
}
