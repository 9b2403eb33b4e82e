/*
 * Drives the in-game HUD: ammo and health fill bars, item counters, kill and wave labels,
 * screen-blood and headshot effects, a sliding task banner and the rocket-ammo purchase panel.
 * Game code calls the public update and refresh methods. Each one caches its value in a field and
 * writes it to the widgets only when the UI exists, and show() replays every cached value when the
 * prefab is displayed again. Update runs the task banner as a timed state machine that
 * showTaskHint starts. UIPlayingGetter is the prefab component that holds the widget references
 * and binds its buttons to the game state controller and to this class's rocket handler.
 */
using UnityEngine;

public class UIPlaying : UIBase
{
	#region [show hide properties define] 

	/// <summary>
	/// Seconds the task banner rests at its target position in the STAY state of Update before it
	/// starts sliding out.
	/// </summary>
	public const float TASK_STAY_TIME = 2.0f;

	/// <summary>
	/// Seconds each slide of the task banner lasts; Update divides elapsed time by it to get the 0
	/// to 1 input for the show and hide curves.
	/// </summary>
	public const float TASK_SHOW_HIDE_TIME = 1.0f;

	public const float TASK_HIDE_POS = -0.65f;

	public const float MIN_TASK_SHOW_POS = -0.51f;

	/// <summary>
	/// Upper end of the range that showTaskHint interpolates the banner's resting x position into.
	/// </summary>
	public const float MAX_TASK_SHOW_POS = 0.0f;

	/// <summary>
	/// Name length at which the banner's resting x reaches MAX_TASK_SHOW_POS; longer names clamp to
	/// the same position.
	/// </summary>
	public const int MAX_TASK_NAME_CHAR_COUNT = 28;
	#endregion

	public UIPlayingGetter uiGetter;
	
	/// <summary>
	/// Sampled with normalized time during slide-in and slide-out; the curve output is the
	/// interpolation factor between x = -700 and the target position.
	/// </summary>
	public AnimationCurve curveTaskShow;
	public AnimationCurve curveTaskHide;

	/// <summary>
	/// Set by Awake and cleared by OnDestroy; UIPlayingGetter reads it to bind the rocket panel
	/// buttons.
	/// </summary>
	public static UIPlaying instance;

	/// <summary>
	/// Last fill fractions in the 0 to 1 range, kept so show() can redraw the bars after the UI is
	/// created or shown again; they start full.
	/// </summary>
	private float currentHealthProgress = 1;
	private float currentAmmoProgress = 1;
	private float currentAmmo2Progress = 1;

	//progress max width
	private float ammoProgressMaxWidth;
	/// <summary>
	/// Filled in onInternalUIInit from the sprites' widths and passed with each fill value to
	/// setProgress.
	/// </summary>
	private float ammo2ProgressMaxWidth;
	private float healthProgressMaxWidth;

	/// <summary>
	/// Last values handed to the refresh and update methods; show() replays them so the labels are
	/// right on each display.
	/// </summary>
	private int healthBagNum;
	private int handGrenadeNum;
	private int killed;

	private int currentWave;
	private int totalWaves;

	/// <summary>
	/// Seconds spent in the current task banner state; it is reset to 0 on every state change and
	/// by showTaskHint.
	/// </summary>
	private float timeFlag = 0;

	private TaskHintState taskState = TaskHintState.HIDED;
	/// <summary>
	/// X position where the banner stops, computed from the task name length in showTaskHint.
	/// </summary>
	private float targetTaskShowPos;

	/// <summary>
	/// Toggle states cached for show(): landmine count, second-magazine visibility, rocket lock and
	/// item pack flag.
	/// </summary>
	private int landmineNum;
	private bool isSecondMagzineEnabled = false;
	private bool isRocketLocked = false;
	private bool isItemPackHide = false;


	#region [UI PLAYING part   event   start]
	public void Awake()
	{
		// Keeps the first registered instance; a later duplicate only logs a warning and is not
		// stored.
		if (instance != null && instance != this)
		{
			Debug.LogWarning(instance.name + " instance should be singleton!");
		}
		else
		{
			instance = this;
		}
	}
	void OnEnable()
	{
	}
	void OnDisable()
	{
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
		// Instantiates the prefab under this transform; if creation returns null, uiGetter is left
		// unchanged.
		GameObject upe = this.creator.createUI(transform, prefabName);
		if (upe != null)
		{
			uiGetter = upe.GetComponent<UIPlayingGetter>();
		}
	}



	#endregion
	protected override void onInternalUIInit()
	{
		base.onInternalUIInit();

		// Full widths are read once here, before any fill value is applied.
		ammoProgressMaxWidth = uiGetter.imgAmmoProgress.width;
		ammo2ProgressMaxWidth = uiGetter.imgAmmo2Progress.width;
		healthProgressMaxWidth = uiGetter.imgHealthProgress.width;
		// Sets the flash clip's animation layer to -1 on both screen-blood sprites, before any
		// flash, show or hide clip plays on them.
		uiGetter.imgSceenBlood.animation["ui_screen_blood_flash"].layer = -1;
		uiGetter.imgSceenBlood2.animation["ui_screen_blood_flash"].layer = -1;

	}

	/// <summary>
	/// The fill comes straight from factor, so 0.5 shows half the bar.
	/// </summary>
	private void setProgress(UISprite img, float maxProgresWidth, float factor)
	{
		img.fillAmount = factor;
	}
	public void flashScreenBlood()
	{
		// No flash plays once the game state controller reports that the match is over.
		if (uiGetter != null && !MonoInstance<GameStateController>.instance.hasOver)
		{
			uiGetter.imgSceenBlood.animation.Play("ui_screen_blood_flash");
			uiGetter.imgSceenBlood2.animation.Play("ui_screen_blood_flash");
		}
	}
	public void showScreenBlood()
	{
		if (uiGetter != null)
		{
			uiGetter.imgSceenBlood.animation.Play("ui_screen_blood_show");
			uiGetter.imgSceenBlood2.animation.Play("ui_screen_blood_show");
		}
	}
	public void hideScreenBlood()
	{
		// The hide clip plays only while the first blood sprite is enabled.
		if (uiGetter.imgSceenBlood.enabled)
		{
			uiGetter.imgSceenBlood.animation.Play("ui_screen_blood_hide");
			uiGetter.imgSceenBlood2.animation.Play("ui_screen_blood_hide");
		}
	}
	public void showHeadKill()
	{
		if (uiGetter != null)
		{
			uiGetter.imgHeadKill.enabled = true;
			// Stopping first restarts the clip from its beginning when a headshot comes while it
			// is still playing.
			uiGetter.imgHeadKill.animation.Stop();
			uiGetter.imgHeadKill.animation.Play();
		}
	}
	#region public function   //exsit   

	private void hideAllUIPlaying()
	{
	}
	public void showTaskHint(string taskName)
	{
		// State and timer are reset before the UI check; a new call during an animation restarts
		// the banner from the SHOWING state.
		taskState = TaskHintState.SHOWING;
		timeFlag = 0;
		if (uiGetter != null)
		{
			uiGetter.transTaskHint.gameObject.SetActiveRecursively(true);
			// The banner starts off-screen at x = -700, the same point the hide slide returns to.
			uiGetter.transTaskHint.localPosition = new Vector3(-700, 0, 0);
			uiGetter.txtTaskHint.text = taskName;
			// Longer names rest further right: a 14-character name gives t = 0.5 and a target of
			// -250, an empty name gives -500, and 28 or more characters give 0, because Mathf.Lerp
			// clamps t.
			targetTaskShowPos = Mathf.Lerp(-500, MAX_TASK_SHOW_POS, (float)taskName.Length / MAX_TASK_NAME_CHAR_COUNT);
		}
	}

	/// <summary>
	///刷新子弹数量
	/// </summary>
	/// <param name="count"></param>
	/// <param name="toatalCount"></param>
	public void updateMagazine(float count, float toatalCount)
	{
		// Fraction of the magazine left, clamped to 0..1, so 15 of 30 gives 0.5; it is cached even
		// before init and drawn only once hasInit is true, otherwise show() draws it later.
		currentAmmoProgress = Mathf.Clamp01(count / toatalCount);
		if (hasInit)
		{
			setProgress(uiGetter.imgAmmoProgress, ammoProgressMaxWidth, currentAmmoProgress);
		}
	}

	/// <summary>
	///刷新子弹数量
	/// </summary>
	/// <param name="count"></param>
	/// <param name="toatalCount"></param>
	public void updateSecondMagazine(float count, float toatalCount)
	{
		// Same caching and drawing rule as updateMagazine, for the second bar.
		currentAmmo2Progress = Mathf.Clamp01(count / toatalCount);
		if (hasInit)
		{
			setProgress(uiGetter.imgAmmo2Progress, ammo2ProgressMaxWidth, currentAmmo2Progress);
		}
	}

	public void enableSecondMagazine(bool isEnable)
	{
		this.isSecondMagzineEnabled = isEnable;
		if (uiGetter != null)
		{
			// The second bar and its backing sprite are shown or hidden together.
			uiGetter.imgAmmo2Progress.enabled = isEnable;
			uiGetter.imgAmmo2Back.enabled = isEnable;
		}
	}
	/// <summary>
	///refresh health
	/// </summary>
	/// <param name="currentHealth"></param>
	/// <param name="totalHealth"></param>
	public void updateHealth(float currentHealth, float totalHealth)
	{
		// Health fraction clamped to 0..1, so 40 of 100 gives 0.4 and any value above the total
		// gives 1.
		currentHealthProgress = Mathf.Clamp01(currentHealth / totalHealth);
		if (hasInit)
		{
			setProgress(uiGetter.imgHealthProgress, healthProgressMaxWidth, currentHealthProgress);
		}
	}

	public void refreshHealthBagNum(int count)
	{
		healthBagNum = count;
		if (uiGetter != null)
		{
			uiGetter.txtHealthBagNum.text = "x" + count;
		}
	}

	public void refreshHandGrenadeNum(int count)
	{
		handGrenadeNum = count;
		if (uiGetter != null)
		{
			// Zero or a negative count shows "+" instead of a number; 3 shows "x3".
			if (count <= 0)
			{
				uiGetter.txtHandGrenadeNum.text = "+";
			}
			else
			{
				uiGetter.txtHandGrenadeNum.text = "x" + count;
			}
		}
	}

	public void refreshLandmineNum(int count)
	{
		this.landmineNum = count;
		if (uiGetter != null)
		{
			if (count <= 0)
			{
				// Same display rule as hand grenades.
				uiGetter.txtLandmineNum.text = "+";
			}
			else
			{
				uiGetter.txtLandmineNum.text = "x" + count;
			}
		}
	}

	/// <summary>
	///刷新  击杀人数信息 
	/// </summary>
	/// <param name="count"></param>
	public void updateKilled(int count)
	{
		// Kill animations play only when the count changes, so show() replaying the cached count
		// refreshes the text without flashing.
		if (killed != count && uiGetter != null)
		{
			uiGetter.imgKillNumBlood.enabled = true;
			uiGetter.txtKilled.animation.Stop();
			uiGetter.imgKillNumBlood.animation.Stop();
			uiGetter.txtKilled.animation.Play();
			uiGetter.imgKillNumBlood.animation.Play();
		}
		killed = count;
		if (uiGetter != null)
		{
			uiGetter.txtKilled.text = count.ToString();
		}
	}

	/// <summary>
	///  刷新为多波模式的波次信息
	/// </summary>
	/// <param name="_currentWave"></param>
	public void updateWaves(int _currentWave)
	{
		currentWave = _currentWave;
		if (uiGetter != null)
		{
			// The text is the localized prefix followed by the wave number alone; show() picks
			// this overload when totalWaves is 0.
			uiGetter.txtWaves.text = GameTextDes.Instance.text_curWave + currentWave;
		}
	}

	/// <summary>
	///刷新为单波模式的波次信息 
	/// </summary>
	/// <param name="_currentWave"></param>
	/// <param name="_totalWaves"></param>
	public void updateWaves(int _currentWave, int _totalWaves)
	{
		currentWave = _currentWave;
		totalWaves = _totalWaves;
		if (uiGetter != null)
		{
			// For wave 3 of 10 this appends "3/10" to the prefix.
			uiGetter.txtWaves.text = GameTextDes.Instance.text_curWave + currentWave + "/" + totalWaves;
		}
	}

	public void refreshWaveProgress(int totalCount, int remainCount, int hasCreateCount)
	{
	}




	public void lockRocketButton(bool isLock)
	{
		this.isRocketLocked = isLock;
		if (uiGetter != null)
		{
			if (isLock)
			{
				// Locking disables the rocket UIButton and shows the lock sprite; unlocking
				// reverses both.
				uiGetter.btRocket.transform.GetComponent<UIButton>().isEnabled = false;
				uiGetter.imgRocketLock.enabled = true;
			}
			else
			{
				uiGetter.btRocket.transform.GetComponent<UIButton>().isEnabled = true;
				uiGetter.imgRocketLock.enabled = false;
			}
		}
	}

	public void hideItemPack(bool isHide)
	{
		this.isItemPackHide = isHide;
		if (uiGetter != null)
		{
			uiGetter.ojItemPack.SetActiveRecursively(true);
		}
	}


	#endregion

	#region Build UIPlaying OtherHandle

	public override void enableUpdate()
	{
		base.enableUpdate();
		// Radar visibility follows this screen: it is shown when updates are enabled or the screen
		// is shown, and hidden when updates are disabled or the screen is hidden.
		MonoInstance<Radar>.instance.show();
	}
	public override void disableUpdate()
	{
		base.disableUpdate();
		MonoInstance<Radar>.instance.hide();

	}

	#endregion
	#region mono


	#endregion
	public void OnDestroy()
	{
		instance = null;
	}
	public void Start()
	{
		base.Start();
	}

	private void Update()
	{
		// The banner animation waits while no UI exists.
		if (uiGetter == null)
			return;
		switch (taskState)
		{
			// Slides from x = -700 to the target along curveTaskShow for TASK_SHOW_HIDE_TIME, then
			// switches to STAY with the timer reset.
			case TaskHintState.SHOWING:
				timeFlag += Time.deltaTime;
				uiGetter.transTaskHint.localPosition = new Vector3(Mathf.Lerp(-700, targetTaskShowPos, curveTaskShow.Evaluate(timeFlag / TASK_SHOW_HIDE_TIME)), 0, 0);
				if (timeFlag > TASK_SHOW_HIDE_TIME)
				{
					timeFlag = 0;
					taskState = TaskHintState.STAY;
				}
				break;
			// Holds position for TASK_STAY_TIME, then starts hiding.
			case TaskHintState.STAY:
				timeFlag += Time.deltaTime;
				if (timeFlag > TASK_STAY_TIME)
				{
					timeFlag = 0;
					taskState = TaskHintState.HIDING;
				}
				break;
			// Slides back to -700 along curveTaskHide, then deactivates the banner and moves to
			// HIDED, where nothing happens until showTaskHint runs again; a full cycle takes about
			// 4 seconds.
			case TaskHintState.HIDING:
				timeFlag += Time.deltaTime;
				uiGetter.transTaskHint.localPosition = new Vector3(Mathf.Lerp(targetTaskShowPos, -700, curveTaskHide.Evaluate(timeFlag / TASK_SHOW_HIDE_TIME)), 0, 0);
				if (timeFlag > TASK_SHOW_HIDE_TIME)
				{
					timeFlag = 0;
					taskState = TaskHintState.HIDED;
					uiGetter.transTaskHint.gameObject.SetActiveRecursively(false);
				}
				break;
			case TaskHintState.HIDED:
				break;
			default:
				break;
		}
	}

	public override void hide()
	{
		base.hide();
		MonoInstance<Radar>.instance.hide();
	}
	public override void show()
	{
		base.show();
		// Cached values are pushed straight to the widgets here, so uiGetter must be non-null by
		// this point.
		setProgress(uiGetter.imgAmmoProgress, ammoProgressMaxWidth, currentAmmoProgress);
		setProgress(uiGetter.imgAmmo2Progress, ammo2ProgressMaxWidth, currentAmmo2Progress);
		setProgress(uiGetter.imgHealthProgress, healthProgressMaxWidth, currentHealthProgress);
		refreshHandGrenadeNum(handGrenadeNum);
		refreshLandmineNum(landmineNum);
		refreshHealthBagNum(healthBagNum);
		updateKilled(killed);
		this.lockRocketButton(isRocketLocked);
		this.hideItemPack(isItemPackHide);
		// A zero total selects the wave text without a total.
		if (totalWaves == 0)
		{
			updateWaves(currentWave);
		}
		else
		{
			updateWaves(currentWave, totalWaves);
		}
		// Keeps the banner inactive after a rebuild unless an animation is in progress.
		if (taskState == TaskHintState.HIDED)
		{
			uiGetter.transTaskHint.gameObject.SetActiveRecursively(false);
		}
		MonoInstance<Radar>.instance.show();
		// After the replay above, transient effects, the rocket purchase panel and the gold bag
		// start hidden on every show.
		uiGetter.imgKillNumBlood.enabled = false;
		uiGetter.imgHeadKill.enabled = false;
		uiGetter.norocketbulletobj.SetActive(false);
		uiGetter.goldbagOBJ.SetActive(false);
	}
	public void btrocket_event(GameObject btn)
	{
		// The buy button starts a payment with the values in row 22 of GameController.payhaoxin;
		// any other bound button, meaning the two cancel buttons, resumes the game and closes the
		// no-rocket-ammo panel.
		if (btn == uiGetter.btnRocketbuy)
		{
			CytarenSdk.Instance.Pay(GameController.payhaoxin[22, 0], GameController.payhaoxin[22, 1], GameController.payhaoxin[22, 2], GameController.payhaoxin[22, 3]);
		}
		else
		{
			MonoInstance<GameStateController>.instance.resumeGame();
			uiGetter.norocketbulletobj.SetActive(false);
		}
	}

	void payResult(string result)
	{
		// Reads "result" from the JSON reply; "0" grants the purchase, while "1" and "2" leave the
		// panel open and change nothing.
		SFJSONObject jsonResult = new SFJSONObject(result);
		string mResult = (string)jsonResult.get("result");
		string customParams = (string)jsonResult.get("customParams");
		switch (mResult)
		{
			case "0":
				//成功
				Emitter.isbuybullet = true;//暂时处理，解决重复购买问题；
				// Grants 10 ammo through the weapon controller, then resumes play and closes the
				// panel.
				MonoInstance<WeaponController>.instance.addAmmo(10);
				MonoInstance<GameStateController>.instance.resumeGame();
				uiGetter.norocketbulletobj.SetActive(false);
				break;
			case "1":
				//失败
				break;
			case "2":
				//取消
				break;

		}

	}
	void payOnsuccess(string _Id)
	{
		// Same grant steps as the "0" case of payResult.
		Emitter.isbuybullet = true;//暂时处理，解决重复购买问题；
		MonoInstance<WeaponController>.instance.addAmmo(10);
		MonoInstance<GameStateController>.instance.resumeGame();
		uiGetter.norocketbulletobj.SetActive(false);
	}
	
}//end class



/// <summary>
/// Holds the HUD prefab's widget references and binds its buttons.
/// </summary>
public class UIPlayingGetter : MonoBehaviour
{

	public GameObject btFire;
	public GameObject btGun;
	public GameObject btRocket;
	public GameObject btPause;
	public GameObject btReload;
	public GameObject btHandGrenade;
	public GameObject btLandmine;
	public GameObject btHealthBag;

	public UISprite imgAmmoProgress;
	public UISprite imgAmmo2Progress;
	public UISprite imgAmmo2Back;
	public UISprite imgHealthProgress;
	public UILabel txtWaves;
	public UILabel txtKilled;
	public UILabel txtHandGrenadeNum;
	public UILabel txtLandmineNum;
	public UILabel txtHealthBagNum;
	public UISprite imgSceenBlood;
	public UISprite imgSceenBlood2;
	public Transform transTaskHint;
	public UILabel txtTaskHint;
	public GameObject ojItemPack;
	public UISprite imgRocketLock;
	public UILabel txtWaveProgress;
	public UISprite imgKillNumBlood;
	public UISprite imgHeadKill;
	public GameObject btnHealthAdd2;
	public GameObject norocketbulletobj;
	public GameObject btnRocketbuy;
	public GameObject btnRocketcancel;
	public GameObject btnRocketcancel2;
	public GameObject goldbagOBJ;
	void Start()
	{
	}
	void Awake()
	{
		// Landmine and hand grenade use press handlers (BoolDelegate onButtonDown), while the
		// other buttons use click handlers; the rocket buy and cancel buttons route to
		// UIPlaying.instance, which must be set when this Awake runs.
		UIBase.AddBtnDelegateEvent(btGun, new UIEventListener.VoidDelegate(MonoInstance<GameStateController>.GetInstance().UIbuttonClick));
		UIBase.AddBtnDelegateEvent(btHealthBag, new UIEventListener.VoidDelegate(MonoInstance<GameStateController>.GetInstance().UIbuttonClick));
		UIBase.AddBtnDelegateEvent(btLandmine, new UIEventListener.BoolDelegate(MonoInstance<GameStateController>.GetInstance().onButtonDown));
		UIBase.AddBtnDelegateEvent(btPause, new UIEventListener.VoidDelegate(MonoInstance<GameStateController>.GetInstance().UIbuttonClick));
		UIBase.AddBtnDelegateEvent(btHandGrenade, new UIEventListener.BoolDelegate(MonoInstance<GameStateController>.GetInstance().onButtonDown));
		UIBase.AddBtnDelegateEvent(btReload, new UIEventListener.VoidDelegate(MonoInstance<GameStateController>.GetInstance().UIbuttonClick));
		UIBase.AddBtnDelegateEvent(btRocket, new UIEventListener.VoidDelegate(MonoInstance<GameStateController>.GetInstance().UIbuttonClick));
		UIBase.AddBtnDelegateEvent(btnRocketbuy, new UIEventListener.VoidDelegate(UIPlaying.instance.btrocket_event));
		UIBase.AddBtnDelegateEvent(btnRocketcancel, new UIEventListener.VoidDelegate(UIPlaying.instance.btrocket_event));
		UIBase.AddBtnDelegateEvent(btnRocketcancel2, new UIEventListener.VoidDelegate(UIPlaying.instance.btrocket_event));
	}

	void OnDestroy()
	{
		// Removal builds new delegates; C# delegate equality compares target and method, so they
		// match the ones added in Awake as long as the same controller and UIPlaying instances are
		// still current.
		UIBase.RemoveBtnDelegateEvent(btGun, new UIEventListener.VoidDelegate(MonoInstance<GameStateController>.GetInstance().UIbuttonClick));
		UIBase.RemoveBtnDelegateEvent(btHealthBag, new UIEventListener.VoidDelegate(MonoInstance<GameStateController>.GetInstance().UIbuttonClick));
		UIBase.RemoveBtnDelegateEvent(btLandmine, new UIEventListener.BoolDelegate(MonoInstance<GameStateController>.GetInstance().onButtonDown));
		UIBase.RemoveBtnDelegateEvent(btPause, new UIEventListener.VoidDelegate(MonoInstance<GameStateController>.GetInstance().UIbuttonClick));
		UIBase.RemoveBtnDelegateEvent(btHandGrenade, new UIEventListener.BoolDelegate(MonoInstance<GameStateController>.GetInstance().onButtonDown));
		UIBase.RemoveBtnDelegateEvent(btReload, new UIEventListener.VoidDelegate(MonoInstance<GameStateController>.GetInstance().UIbuttonClick));
		UIBase.RemoveBtnDelegateEvent(btRocket, new UIEventListener.VoidDelegate(MonoInstance<GameStateController>.GetInstance().UIbuttonClick));
		UIBase.RemoveBtnDelegateEvent(btnRocketbuy, new UIEventListener.VoidDelegate(UIPlaying.instance.btrocket_event));
		UIBase.RemoveBtnDelegateEvent(btnRocketcancel, new UIEventListener.VoidDelegate(UIPlaying.instance.btrocket_event));
		UIBase.RemoveBtnDelegateEvent(btnRocketcancel2, new UIEventListener.VoidDelegate(UIPlaying.instance.btrocket_event));
	}

}
