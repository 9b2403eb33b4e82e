/*
 * Popup that sells one of two gift packs, showing the GoldObj set for the gold pack or the
 * CrazyObj set for the crazy pack. OnEnable chooses the set and title sprite, sizes the buy
 * colliders and relabels the buttons by GameData.BInterface, and subscribes to the payment SDK's
 * success event. A buy click records the pack in static isGold and calls Pay; paySuccess or
 * payResult then grants that pack through OnsuccessBuy. Closing through the close button can also
 * finish a pending quit from the pause menu or resume a paused game; Escape can resume.
 */
using UnityEngine;
using Umeng;
using SFJSON;

public class GiftBagPage : MonoBehaviour
{
    public GameObject[] GoldObj;
	public GameObject[] CrazyObj;
	public UISprite Title;
    public GameObject Colsebtn;
    public GameObject CrazyBuybtn;
    public GameObject GoldBuybtn;
    /// <summary>
    /// Static so the pack chosen at click time is still known when the payment callback arrives; if
    /// both buttons are pressed, the last click decides.
    /// </summary>
    public static bool isGold;

    BoxCollider Collider_crazy;
    BoxCollider Collider_gold;

    void Awake()
    {
        // Registered in Awake and removed in OnDestroy, so the handlers stay attached while the
        // popup is only disabled.
        UIBase.AddBtnDelegateEvent(Colsebtn, event_cancel);
        UIBase.AddBtnDelegateEvent(CrazyBuybtn, event_btn);
        UIBase.AddBtnDelegateEvent(GoldBuybtn, event_btn);
    }

    void OnDestroy()
    {
        UIBase.RemoveBtnDelegateEvent(Colsebtn, event_cancel);
		UIBase.RemoveBtnDelegateEvent(CrazyBuybtn, event_btn);
		UIBase.RemoveBtnDelegateEvent(GoldBuybtn, event_btn);
    }

    /// <summary>
    /// Any button other than the crazy buy button is treated as the gold pack; only the two buy
    /// buttons are wired to this handler in Awake.
    /// </summary>
    void event_btn(GameObject btn)
	{
        if (btn == CrazyBuybtn)
        {
            isGold = false;
			CytarenSdk.Instance.Pay(GameController.payhaoxin[9,0],GameController.payhaoxin[9,1],GameController.payhaoxin[9,2],GameController.payhaoxin[9,3]);
        }
        else
        {
            isGold = true;
				CytarenSdk.Instance.Pay(GameController.payhaoxin[10,0],GameController.payhaoxin[10,1],GameController.payhaoxin[10,2],GameController.payhaoxin[10,3]);
        }
	}

	void paySuccess(string _productId)
	{
		OnsuccessBuy(isGold);
	}

	/// <summary>
	/// Parses the JSON result string. Only result code "0" grants the pack; codes "1" and "2" and
	/// any other value do nothing.
	/// </summary>
	void payResult(string result)
	{
		SFJSONObject resultInfo = new SFJSONObject(result);
		string errCode = (string)resultInfo.get("result");
		string customerInfo = (string)resultInfo.get("customParams");
		if (errCode=="0")//支付成功
		{
			OnsuccessBuy(isGold);
		}
		else if(errCode=="1")//支付失败
		{}
		else if(errCode=="2")//用户取消 
		{}		
	}

    /// <summary>
    /// Grants the chosen pack through GameController, refreshes the main menu if it exists, hides
    /// the popup and reports the payment to analytics. Only the gold pack also refreshes the bag
    /// view.
    /// </summary>
    void OnsuccessBuy(bool _isGold)
    {
        if (_isGold)
        {
            GameController.GoldGift();
            if (UIMainMenu.instance != null)
            {
                UIMainMenu.instance.refreshTitle(); //刷新金币和钻石
                UIMainMenu.instance.refreshBag();  //刷新背包
            }
            gameObject.SetActive(false);
            Umeng.GA.Pay(GameData.GoldBagCash, Umeng.GA.PaySource.Android, GameData.GoldBag, 1, GameData.GoldBagCash); 

        }
        else
        {
            GameController.CrazyGift();
            if (UIMainMenu.instance != null)
            {
                UIMainMenu.instance.refreshTitle(); //刷新金币和钻石
            }
            gameObject.SetActive(false);
            Umeng.GA.Pay(GameData.CrazyBagCash, Umeng.GA.PaySource.Android, GameData.CrazyBag, 1, GameData.CrazyBagCash); 
        }


        // This in-game refresh runs only when UIPause exists with a null uiGetter. It then resumes
        // whichever game controller is present and redraws item counts as the saved amount plus
        // the amount gained this run.
        if (UIPause.instance != null && UIPause.instance.uiGetter ==null )
        {
            if (MonoInstance<GameStateController>.instance != null)
            {
                MonoInstance<GameStateController>.instance.resumeGame();
                UIPlaying.instance.refreshLandmineNum(GameData.landmines + MonoInstance<GameStateController>.instance.landminesAdd);
                UIPlaying.instance.refreshHandGrenadeNum(GameData.handGrenades + MonoInstance<GameStateController>.instance.handGrenadesAdd);
                UIPlaying.instance.refreshHealthBagNum(GameData.healthBags + MonoInstance<GameStateController>.instance.healthBagsAdd);
            }

            if (MonoInstance<H_GameStateController>.instance != null)
            {
                MonoInstance<H_GameStateController>.instance.resumeGame();
                H_UIPlaying.instance.refreshHealthBagNum(GameData.healthBags + MonoInstance<H_GameStateController>.instance.healthBagsAdd);
            }
        }
    }

	void OnEnable()
	{
        // The crazy pack is shown when the main menu or the completion screen asks for it, or when
        // GameData.B_gold is false; otherwise the gold pack is shown. UpdateState repeats this
        // same choice without the collider and label changes.
        if ((UIMainMenu.instance != null && UIMainMenu.instance.iscrazytbag) || (UIGameComplete.instance != null && UIGameComplete.iscrazybag)||!GameData.B_gold)
        {
			for(int i=0;i<GoldObj.Length;i++)
			{
				GoldObj[i].SetActive(false);
			}
			for(int i=0;i<CrazyObj.Length;i++)
			{
				CrazyObj[i].SetActive(true);
			}
            Title.spriteName="09";
        }
        else
        {
			for(int i=0;i<CrazyObj.Length;i++)
			{
				CrazyObj[i].SetActive(false);
			}
			for(int i=0;i<GoldObj.Length;i++)
			{
				GoldObj[i].SetActive(true);
			}
            Title.spriteName="10";
        }

        Collider_crazy = CrazyBuybtn.GetComponent<BoxCollider>();
        Collider_gold = GoldBuybtn.GetComponent<BoxCollider>();

        if (GameData.BInterface)
        {
            // With BInterface set, both buy colliders become 1500 by 800 centred at -300,200, far
            // larger than the 218 by 100 default. The close button also moves and switches to the
            // btn_closed2 sprite.
            Collider_crazy.size=new Vector3(1500, 800, 0);
            Collider_crazy.center = new Vector3(-300, 200, 0);
            Collider_gold.size = new Vector3(1500, 800, 0);
            Collider_gold.center = new Vector3(-300, 200, 0);

            Colsebtn.transform.localPosition = new Vector3(-415, 223, 0);
            Colsebtn.transform.GetComponent<UIButton>().normalSprite = "btn_closed2";
            Colsebtn.transform.GetComponent<UISprite>().spriteName = "btn_closed2";
            Colsebtn.transform.GetComponent<UISprite>().MakePixelPerfect();

			CrazyBuybtn.transform.FindChild("label").GetComponent<UILabel>().text="领取";
			GoldBuybtn.transform.FindChild("label").GetComponent<UILabel>().text="领取";
            
        }
        else
        {
            Collider_crazy.size = new Vector3(218, 100, 0);
            Collider_crazy.center = new Vector3(0, 0, 0);
            Collider_gold.size = new Vector3(218, 100, 0);
            Collider_gold.center = new Vector3(0, 0, 0);

            Colsebtn.transform.localPosition = new Vector3(373.5f, 216.414f, 0);
            Colsebtn.transform.GetComponent<UIButton>().normalSprite = "btn_closed";
            Colsebtn.transform.GetComponent<UISprite>().spriteName = "btn_closed";
            Colsebtn.transform.GetComponent<UISprite>().MakePixelPerfect();

			CrazyBuybtn.transform.FindChild("label").GetComponent<UILabel>().text="购买";
			GoldBuybtn.transform.FindChild("label").GetComponent<UILabel>().text="购买";
        }
		// Removing the handler before adding it leaves a single subscription when OnEnable runs
		// again, so one success is not handled twice.
		CytarenSdk.OnPayScucess -= paySuccess;
		CytarenSdk.OnPayScucess += paySuccess;
	}

	void OnDisable()
	{
		CytarenSdk.OnPayScucess -= paySuccess;
		// Clearing isPauseShow stops Update's Escape handling until the flag is set again.
		// Resetting the main menu's iscrazytbag makes the next opening choose the pack afresh.
		GameData.isPauseShow = false;        
        if (UIMainMenu.instance != null)
        {
            UIMainMenu.instance.iscrazytbag = false;
        }
	}

    public void UpdateState()
    {
        if ((UIMainMenu.instance != null && UIMainMenu.instance.iscrazytbag) || (UIGameComplete.instance != null && UIGameComplete.iscrazybag)||!GameData.B_gold)
        {
			for(int i=0;i<GoldObj.Length;i++)
			{
				GoldObj[i].SetActive(false);
			}
			for(int i=0;i<CrazyObj.Length;i++)
			{
				CrazyObj[i].SetActive(true);
			}
            Title.spriteName="09";
        }
        else
        {
			for(int i=0;i<CrazyObj.Length;i++)
			{
				CrazyObj[i].SetActive(false);
			}
			for(int i=0;i<GoldObj.Length;i++)
			{
				GoldObj[i].SetActive(true);
			}
            Title.spriteName="10";
        }
    }
    void event_cancel(GameObject btn)
    {
		// When GiftExit is set, closing either quits and logs out through the SDK when isHaveExit
		// is true, or shows the exit dialog. The flag is then cleared.
		if (GameData.GiftExit)
		{
			if (GameData.isHaveExit)
			{
				CytarenSdk.Instance.QuitGame();
				CytarenSdk.Instance.LogoutGame();
			}
			else
			{
				MonoInstance<GameMenuController>.instance.uiGameExit.SetActiveRecursively(true);
			}
			gameObject.SetActive(false);
			GameData.GiftExit = false;
		}
		else
		{
			gameObject.SetActive(false);
		}

		// Both follow-ups run on every close through this button; each checks its own flag, so
		// with neither flag set they do nothing.
		PauseExit();
		ResumeGame();


    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
			// Escape closes the popup only while isPauseShow is true and then resumes; unlike the
			// close button, it does not run PauseExit.
			if (GameData.isPauseShow == true)
			{
				this.gameObject.SetActive(false);
				ResumeGame();
			}
        }
    }
	void PauseExit()
	{
        // isPauseExit is set by the pause menu's quit button. timeScale is restored before loading
        // the menu so the menu does not open frozen.
        if (GameData.isPauseExit == true)
        {
			if (MonoInstance<GameStateController>.instance != null)
			{
                Time.timeScale = 1f;
				GameController.loadMenuScene();
			}
			
			if (MonoInstance<H_GameStateController>.instance != null)
			{
                Time.timeScale = 1f;

                // For the H_ game controller, the car is stopped and its component disabled before
                // the menu scene is loaded.
                MonoInstance<H_Car>.instance.setSpeedZero();
                MonoInstance<H_Car>.instance.enabled = false;

				GameController.loadMenuScene();
			}

            GameData.isPauseExit = false;
        }
	}

	void ResumeGame()
	{
		// isResume gates the resume and is cleared afterwards, so a later close does not resume a
		// second time.
		if (GameData.isResume)
		{
			if (MonoInstance<GameStateController>.instance != null)
			{
				MonoInstance<GameStateController>.instance.resumeGame();
			}
			
			if (MonoInstance<H_GameStateController>.instance != null)
			{
				MonoInstance<H_GameStateController>.instance.resumeGame();
			}
			
			GameData.isResume = false;
		}
	}
}
