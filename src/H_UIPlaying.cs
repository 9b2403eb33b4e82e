/*
 * Drives the in-game highway HUD: other game code pushes distance, kills, health, collect and
 * career progress, speed-up counts and task names into the public refresh and show methods. Each
 * value is cached in a field first and written to the widgets only when the widget holder exists,
 * so show() can write every cached value back after the holder is built. Update runs a timed
 * slide-in, stay and slide-out for the task hint, and waits for the fire show and hide animations
 * to finish before telling the tutorial or deactivating the fire holder.
 */
using UnityEngine;


public class H_UIPlaying : UIBase
{
	public H_UIPlayingGetter uiGetter;
	
	public AnimationCurve curveTaskShow;
	public AnimationCurve curveTaskHide;

	/// <summary>
	/// Set by Awake and cleared by OnDestroy; H_UIPlayingGetter reads it to hook up its speed-up
	/// buttons.
	/// </summary>
	public static H_UIPlaying instance;
	
	
	/// <summary>
	/// The fields below hold the last data pushed in, so it is kept while the widgets are absent
	/// and show() can write it out again.
	/// </summary>
	private bool isSpeedUpBtEnabled=true;
	private int careerProgress;
	
	private float timeFlag=0;
	/// <summary>
	/// Steps through SHOWING, STAY, HIDING and HIDED in Update; NONE means no hint has been started
	/// yet.
	/// </summary>
	private TaskHintState taskState;
	private float targetTaskShowPos;
	
	private int speedUpTotalCount;
	private int speedUpCurrentCount;
	private int killed;
	
	private bool isFireReady=false;
	
	private float healtProgress=1.0f;
	/// <summary>
	/// Recorded in onInternalUIInit from the sprite's size at init time.
	/// </summary>
	private float healthProgressMaxWidth;
	private int healthBagNum;
	
	private bool hasFireShowOver=false;
	private bool hasFireHideOver=false;

	/// <summary>
	/// Last whole tens of metres written to the label, so past 1000 m the text only changes when
	/// the shown hundredths of a kilometre change.
	/// </summary>
	private int distanceTens;
	private int distance;
	private float collectProgressMaxHeight;
	private float collectProgress;
	
	public void Awake()
	{
		// A second copy only logs a warning and leaves the first one as the instance.
		if(instance!=null && instance!=this)
		{
			Debug.LogWarning(instance.name+" instance should be singleton!");
		}
		else
		{
			instance=this;
		}
	}
	
	private void OnEnable()
	{
	}
	
	private void OnDisable()
	{
	}

	/// <summary>
	/// Below 1000 the text is whole metres; from 1000 up it is kilometres with two truncated
	/// decimals built from integer division.
	/// </summary>
	public static string distance2Str(int d)
	{
		if(d<1000)
		{
			return d+GameTextDes.Instance.text_title_meters;
		}
		else
		{
			// For 12345: 12345/1000=12, (12345%1000)/100=3, (12345%100)/10=4, which gives "12.34"
			// followed by the km text.
			return string.Empty+(d/1000).ToString()+"."+((d%1000)/100).ToString()+((d%100)/10).ToString()+GameTextDes.Instance.text_title_km;
		}
	}

	public void enableSpeedUpButton(bool isEnable)
	{
		isSpeedUpBtEnabled=isEnable;
		if(uiGetter!=null)
		{
			if(isEnable)
			{
				uiGetter.btSpeedUp.GetComponent<UIButton>().isEnabled=true;
			}
			else
			{
				uiGetter.btSpeedUp.GetComponent<UIButton>().isEnabled=false;
			}
		}
	}
	
	public override void hide()
	{
		base.hide();
	}
	
	protected override void internalCreateUI()
	{
		// Builds the prefab under this transform and keeps its H_UIPlayingGetter; if nothing is
		// created, uiGetter stays as it was.
		GameObject o=creator.createUI(transform,prefabName);
		if(o!=null)
		{
			uiGetter=o.GetComponent<H_UIPlayingGetter>();
		}
	}
	
	protected override MonoBehaviour internalGetUIGetter()
	{
		return uiGetter;
	}
	
	protected override void internalSetUIGetterNull()
	{
		uiGetter=null;
	}
	
	public void OnDestroy()
	{
		instance=null;
	}
	
	protected override void onInternalUIInit ()
	{
		base.onInternalUIInit ();
		// Runs after the widgets exist, so uiGetter must be set by this point.
		collectProgressMaxHeight=uiGetter.imgCollectProgress.height;
		healthProgressMaxWidth=uiGetter.imgHealthProgress.width;
	}
	
	public void refreshCareerProgress(float progress)
	{
		progress=Mathf.Clamp01(progress);
		// The progress is clamped to 0..1 and rounded to a whole percent, e.g. 0.456 gives 46, and
		// the label is only written when that percent changes.
		int _careerProgress=Mathf.RoundToInt(progress*100);
		if(careerProgress!=_careerProgress)
		{
			careerProgress=_careerProgress;
			
			if(uiGetter!=null)
			{
				refreshCareerProgressImp(careerProgress);
			}
		}
	}
	
	
	private void refreshCareerProgressImp(int progress)
	{
		uiGetter.txtDistanceProgress.text=progress+"%";
	}
	
	public void refreshCollectProgress(float progress)
	{
		collectProgress=progress;
		// Unlike the uiGetter null checks elsewhere, this guard relies on the base class's init
		// flag before writing the fill amount.
		if(hasInit)
		{
			uiGetter.imgCollectProgress.fillAmount=progress;
		}
	}
	
	public void refreshDistance (float meters)
	{
		// The value is truncated to whole metres, and nothing is redrawn unless that whole number
		// changed.
		int intMeters=(int)meters;
		if(distance!=intMeters)
		{
			distance=intMeters;
			
			if(uiGetter!=null)
			{
				if(distance<1000)
				{
					uiGetter.txtDistance.text=distance+GameTextDes.Instance.text_title_meters;
				}
				else
				{
					// Same format as distance2Str, but it is skipped when distance/10 matches the
					// last tens written, e.g. 1234 and 1238 both give 123.
					if(distance/10 != distanceTens)
					{
						distanceTens=distance/10;
						string pre=string.Empty+(distance/1000).ToString()+"."+((distance%1000)/100).ToString()+((distance%100)/10).ToString();
						uiGetter.txtDistance.text=pre+GameTextDes.Instance.text_title_km;
					}
				}
			}
		}
	}
	
	public void speedup_event(GameObject btn)
	{
		// The buy button starts a payment with row 21 of the GameController pay table; every other
		// button wired here closes the speed-up panel and resumes the game.
		if(btn == uiGetter.btn_buy)
		{
			CytarenSdk.Instance.Pay( GameController.payhaoxin[21,0],
			                      GameController.payhaoxin[21,1],
			                      GameController.payhaoxin[21,2],
			                      GameController.payhaoxin[21,3]);
		}
		else
		{
			uiGetter.speedup_OBJ.SetActive(false);
			MonoInstance<H_GameStateController>.instance.resumeGame();
		}
	}
	
	public void refreshHealthBagNum(int num)
	{
		healthBagNum=num;
		if(uiGetter!=null)
		{
			uiGetter.txtHealthBagNum.text="x"+num;
		}
	}
	
	public void refreshHealthProgress(float current, float total)
	{
		// The ratio is clamped so the bar fill stays in 0..1 even when current exceeds total.
		float progress=Mathf.Clamp01(current/total);
		healtProgress=progress;
		
		if(hasInit)
		{
			refreshHealthProgressImp(healtProgress);
		}
	}
	
	private void refreshHealthProgressImp(float progress)
	{
		uiGetter.imgHealthProgress.fillAmount=progress;
	}
	
	public void refreshKilledZombie(int _killed)
	{
		// The blood and counter animations are restarted only when the count changes, while the
		// label text is written on every call.
		if(killed!=_killed)
		{
			if(uiGetter!=null)
			{
				uiGetter.imgKilledBlood.animation.Stop();
				uiGetter.txtKilled.animation.Stop();
				uiGetter.imgKilledBlood.animation.Play();
				uiGetter.txtKilled.animation.Play();
			}
		}
		
		killed=_killed;
		if(uiGetter!=null)
		{
			uiGetter.txtKilled.text=killed.ToString();
		}
	}
	
	public void refreshSpeedUpAmounts(int currentAmounts, int totalAmounts)
	{
		speedUpCurrentCount=currentAmounts;
		speedUpTotalCount=totalAmounts;
		
		if(uiGetter!=null)
		{
			// A count of zero or less shows "+" instead of a number.
			if(currentAmounts<=0)
			{
				uiGetter.txtSpeedUpAmounts.text="+";
			}
			else
			{
				uiGetter.txtSpeedUpAmounts.text=currentAmounts.ToString();
			}
		}
	}
	
	public override void show ()
	{
		base.show ();
		
		// These lines use uiGetter without a null check, so show() must run after the widgets are
		// built.
		if(!GameData.isHighwayButtonCtrl)
		{
			uiGetter.ojControl.SetActiveRecursively(false);
		}
		
		if(MonoInstance<H_GameStateController>.instance.isEndless)
		{
			uiGetter.ojCareerProgress.SetActiveRecursively(false);
		}
		
		// The cached distance is cleared first, so the change check lets the new label be filled.
		int shownDistance=distance;
		distance=distanceTens=-1;
		refreshDistance(shownDistance);
		refreshKilledZombie(killed);
		refreshCollectProgress(collectProgress);
		refreshHealthProgressImp(healtProgress);
		refreshHealthBagNum(healthBagNum);
		refreshSpeedUpAmounts(speedUpCurrentCount,speedUpTotalCount);
		enableSpeedUpButton(isSpeedUpBtEnabled);
		refreshCareerProgressImp(careerProgress);
		
		if(taskState==TaskHintState.NONE)
		{
			uiGetter.transTaskHint.gameObject.SetActiveRecursively(false);
		}
		
		
		
		
		
		// If the collect bar was already full before show, its flash is resumed and the tutorial
		// is told again; otherwise the fire holder is hidden.
		if(isFireReady)
		{
			uiGetter.animFireHolder.transform.localPosition=Vector3.zero;
			uiGetter.imgCollectProgress.animation.Play();
			
			MonoInstance<TutorialController>.instance.onHighwayCollectFull();
		}
		else
		{
			uiGetter.animFireHolder.transform.localPosition=Vector3.zero;
			uiGetter.animFireHolder.gameObject.SetActiveRecursively(false);
		}
		
		// Both flags are marked done so Update does not wait on show or hide animations from
		// before this show.
		hasFireHideOver=true;
		hasFireShowOver=true;
		
		uiGetter.ojDistanceHint.SetActiveRecursively(false);
		
		uiGetter.ojNewRecord.SetActiveRecursively(false);
		
		uiGetter.imgKilledBlood.enabled=false;
		
		uiGetter.speedup_OBJ.SetActive(false);
		
		uiGetter.goldbagOBJ.SetActive(false);
		
	}
	
	public void showDistanceHint(float meters)
	{
		if(uiGetter!=null)
		{
			int distance=Mathf.RoundToInt(meters);
			
			string hint=string.Empty;
			if(distance<1000)
			{
				hint=distance+GameTextDes.Instance.text_title_meters;
			}
			else
			{
				hint=hint+(distance/1000)+GameTextDes.Instance.text_title_km;
			}
			
			uiGetter.txtDistanceHint.text=hint;
			uiGetter.ojDistanceHint.SetActiveRecursively(true);
			uiGetter.ojDistanceHint.animation.Play();
		}
	}
	
	public void showNewRecord()
	{
		if(uiGetter!=null)
		{
			uiGetter.ojNewRecord.SetActiveRecursively(true);
			uiGetter.ojNewRecord.animation.Play();
		}
	}
	
	public void showTaskHint(string taskName)
	{
		// Setting the state and clearing timeFlag restarts the slide-in even if a hint is already
		// moving.
		taskState=TaskHintState.SHOWING;
		
		timeFlag=0;
		if(uiGetter!=null)
		{
			uiGetter.transTaskHint.gameObject.SetActiveRecursively(true);
			uiGetter.transTaskHint.localPosition=new Vector3(-700, 0, 0);
			uiGetter.txtTaskHint.text=taskName;
			// Longer names stop further right: 14 characters give Lerp(-500,0,0.5) = -250, and 28
			// or more reach 0 because Lerp clamps.
			targetTaskShowPos=Mathf.Lerp(-500, 0, taskName.Length/28f);
		}
	}
	
	public void Start()
	{
		base.Start();
	}
	
	public void startFlashProgress()
	{
		// The order matters: isFireReady and the cleared hasFireShowOver let Update notify the
		// tutorial once the show clip ends.
		uiGetter.imgCollectProgress.animation.Play();
		isFireReady=true;
		hasFireShowOver=false;
		uiGetter.animFireHolder.gameObject.SetActiveRecursively(true);
		uiGetter.animFireHolder.Play("ui_h_fire_show");
	}
	
	public void stopFlashProgress()
	{
		uiGetter.imgCollectProgress.animation.Stop();
		uiGetter.imgCollectProgress.color=new Color(1,1,1,1f);
		isFireReady=false;
		hasFireHideOver=false;
		// The hide clip plays only if the holder is active; otherwise Update deactivates the
		// holder on its next frame, because the clip is not playing.
		if(uiGetter.animFireHolder.gameObject.active)
		{
			uiGetter.animFireHolder.Play("ui_h_fire_hide");
		}
	}

	private void Update()
	{
		switch(taskState)
		{
		case TaskHintState.SHOWING:
			timeFlag+=Time.deltaTime;
			// The slide-in takes 1 second, from x=-700 to targetTaskShowPos, shaped by
			// curveTaskShow.
			uiGetter.transTaskHint.localPosition=new Vector3(Mathf.Lerp(-700, targetTaskShowPos,curveTaskShow.Evaluate(timeFlag/1.0f)), 0, 0);
			
			if(timeFlag>1.0f)
			{
				timeFlag=0;
				taskState=TaskHintState.STAY;
			}
			break;
		case TaskHintState.STAY:
			timeFlag+=Time.deltaTime;
			
			// The hint stays on screen for 2 seconds before it starts hiding.
			if(timeFlag>2.0f)
			{
				timeFlag=0;
				taskState=TaskHintState.HIDING;
			}
			break;
		case TaskHintState.HIDING:
			timeFlag+=Time.deltaTime;
			// It slides back to -700 over 1 second, then the object is deactivated and the state
			// rests at HIDED.
			uiGetter.transTaskHint.localPosition=new Vector3(Mathf.Lerp(targetTaskShowPos, -700,curveTaskHide.Evaluate(timeFlag/1.0f)), 0, 0);
			
			if(timeFlag>1.0f)
			{
				timeFlag=0;
				taskState=TaskHintState.HIDED;
				uiGetter.transTaskHint.gameObject.SetActiveRecursively(false);
			}
			break;
		}
		
		if(isFireReady)
		{
			// While the fire hint tutorial is unfinished, the tutorial is told once after the show
			// clip ends; hasFireShowOver stops a repeat.
			if(!MonoInstance<TutorialController>.instance.isTutorialCompleted(TutorialType.H_HINT_FIRE))
			{
				if(!hasFireShowOver)
				{
					if(!uiGetter.animFireHolder.IsPlaying("ui_h_fire_show"))
					{
						hasFireShowOver=true;
						MonoInstance<TutorialController>.instance.onHighwayCollectFull();
					}
				}
			}
		}
		else
		{
			if(!hasFireHideOver)
			{
				// Once the hide clip has finished, the holder is deactivated a single time.
				if(!uiGetter.animFireHolder.IsPlaying("ui_h_fire_hide"))
				{
					hasFireHideOver=true;
					uiGetter.animFireHolder.gameObject.SetActiveRecursively(false);
				}
			}
		}
	}
}
