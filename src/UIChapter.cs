/*
 * Drives the career chapter map. show sets each mission button's state, scrolls the chapter list
 * to the saved chapter and totals earned stars, while OnClick pages between chapters or starts a
 * mission. onInternalUIInit calls UIChapterGetter.init before wiring handlers, so missionItems
 * exists when OnEnable walks it. currentChapter changes only when UIChapterList accepts a move,
 * which keeps the label, arrows and scroll position aligned.
 */
using UnityEngine;

public class UIChapter : UIBase
{
	public UIChapterGetter uiGetter;

	public int currentChapter;
	public static UIChapter instance;
	
	/// <summary>
	/// Star total cached by refreshStarCount during show; OnClick reads it to decide whether a
	/// chapter's first mission may start.
	/// </summary>
	private int starCount;

	protected void Awake ()
	{
		if ((instance != null) && (instance != this))
		{
			Debug.LogWarning(instance.name + " instance should be singleton!");
		}
		else
		{
			instance = this;
		}
	}

	private void OnEnable ()
	{
		// Every button routes into the single OnClick, which tells them apart by comparing the
		// clicked GameObject.
		UIBase.AddBtnDelegateEvent(uiGetter.btLastChapter, new UIEventListener.VoidDelegate(this.OnClick));
		UIBase.AddBtnDelegateEvent(uiGetter.btNextChapter, new UIEventListener.VoidDelegate(this.OnClick));
		UIBase.AddBtnDelegateEvent(uiGetter.bkbutton, new UIEventListener.VoidDelegate(this.OnClick));
		for (int i = 0; i < (uiGetter.missionItems.Length); i++)
		{
			UIBase.AddBtnDelegateEvent(uiGetter.missionItems[i].btMission, new UIEventListener.VoidDelegate(this.OnClick));
		}
	}

	private void OnDisable ()
	{
		UIBase.RemoveBtnDelegateEvent(uiGetter.btLastChapter, new UIEventListener.VoidDelegate(this.OnClick));
		UIBase.RemoveBtnDelegateEvent(uiGetter.btNextChapter, new UIEventListener.VoidDelegate(this.OnClick));
		UIBase.RemoveBtnDelegateEvent(uiGetter.bkbutton, new UIEventListener.VoidDelegate(this.OnClick));
		for (int i = 0; i < (uiGetter.missionItems.Length); i++)
		{
			UIBase.RemoveBtnDelegateEvent(uiGetter.missionItems[i].btMission, new UIEventListener.VoidDelegate(this.OnClick));
		}
	}

	private void OnDestroy ()
	{
		UIBase.RemoveBtnDelegateEvent(uiGetter.btLastChapter, new UIEventListener.VoidDelegate(this.OnClick));
		UIBase.RemoveBtnDelegateEvent(uiGetter.btNextChapter, new UIEventListener.VoidDelegate(this.OnClick));
		for (int i = 0; i < (uiGetter.missionItems.Length); i++)
		{
			UIBase.RemoveBtnDelegateEvent(uiGetter.missionItems[i].btMission, new UIEventListener.VoidDelegate(this.OnClick));
		}
		instance = null;
	}

	private void OnClick (GameObject bt)
	{
		if (bt == uiGetter.bkbutton)
		{
			uiGetter.tip.SetActive(false);
		}else if (bt == uiGetter.btBack)
		{
			MonoInstance<UISwitcher>.instance.backToLastUI();
		}
		else if (bt == uiGetter.btLastChapter)
		{
			// move2last refuses while the list is animating or already on the first page, so fast
			// clicks cannot move currentChapter past the scroll position.
			if (MonoInstance<UIChapterList>.instance.move2last())
			{
				this.currentChapter--;
				this.refreshChapterTxt();
				this.refreshLastNextBt();
			}
			return;
		}
		else if (bt == uiGetter.btNextChapter)
		{
			if (MonoInstance<UIChapterList>.instance.move2next())
			{
				this.currentChapter++;
				this.refreshChapterTxt();
				this.refreshLastNextBt();
			}
			return;
		}
		else
		{
			//button 0~ missionCount
			for (int i = 0; i <= GameController.getUnlockedMission(); i++)
			{
				// Only missions up to the newest unlocked index are searched, so a click on a
				// locked mission's button matches nothing and does nothing.
				GameObject btMission = uiGetter.missionItems[i].btMission;
				if (bt == btMission)
				{
					// The star gate applies only when the clicked mission is the newest unlocked
					// one and the first of its chapter (index divisible by the per-chapter
					// amount); index divided by that amount gives the chapter whose required star
					// count is compared with the cached total.
					if ((i == GameController.getUnlockedMission()) && ((i % GameController.CHAPTER_MISSION_AMOUNTS) == 0))
					{
						int chapterIndex = i / GameController.CHAPTER_MISSION_AMOUNTS;
						if (this.starCount < GameController.chapterUnlockNeedStarCount[chapterIndex])
						{
							showStarHint(GameController.chapterUnlockNeedStarCount[chapterIndex]);
							return;
						}
					}
					GameController.mainMenuOutMode = 1;
						GameController.setCareerLevel(i);
						GameController.loadNextScene();
					return;
				}
			}
		}
		
	}

	public override void hide ()
	{
		base.hide();
		Platform.hideFeatureView();
	}
	
	protected override void internalCreateUI ()
	{
		GameObject uiObject = creator.createUI(transform, prefabName);
		
		//get the unit getter
		if(uiObject!=null)
		{
			uiGetter = uiObject.GetComponent<UIChapterGetter>();
		}
	}
	
	protected override MonoBehaviour internalGetUIGetter ()
	{
		return uiGetter;
	}
	
	protected override void internalSetUIGetterNull ()
	{
		uiGetter = null;
	}

	public override void onButtonClick (MyButton bt)
	{
	}

	protected override void onInternalUIInit ()
	{
		// init must run first: it clones the chapter holders and fills missionItems, which
		// OnEnable iterates to register handlers.
		uiGetter.init();
		OnEnable();
		base.onInternalUIInit ();
	}

	private void refreshChapterListView ()
	{
		for (int i = 0; i < (uiGetter.missionItems.Length); i++)
		{
			bool nightMode = GameController.missionNightModeList[i];

			if (i <= GameController.getUnlockedMission())		// user had unlocked
			{
				uiGetter.missionItems[i].setStars(GameController.getMissionStar(i));
				// Unlocked missions show their stars and take view state 1 or 2 by the gunner
				// flag; locked ones get state 0.
				if (GameController.isMissionGunner(i))
				{
					uiGetter.missionItems[i].setStateView(1, nightMode);
				}
				else
				{
					uiGetter.missionItems[i].setStateView(2, nightMode);
				}
			}
			else			// user has not unlock this level
			{
				uiGetter.missionItems[i].setStateView(0, nightMode);
			}
		}
		// This pass reads the sprite names the first pass just assigned, so it must come after it;
		// "94" is the sprite setStateView gives state 0, and it tells locked from unlocked here.
		// The loop stops one short because it looks at item i + 1.
		for (int i = 0; i < (uiGetter.missionItems.Length - 1); i++)
		{
			if (uiGetter.missionItems[i].btMission.GetComponent<UIButton>().normalSprite != "94")
			{
				uiGetter.missionItems[i].currentmission.GetComponent<UISprite>().enabled = true;
				uiGetter.missionItems[i].currentmissiondot.GetComponent<UISprite>().enabled = true;
				uiGetter.missionItems[i].currentmission.GetComponent<TweenAlpha>().enabled = false;
				uiGetter.missionItems[i].currentmission.GetComponent<TweenScale>().enabled = false;
				uiGetter.missionItems[i].btMission.GetComponent<TweenPosition>().enabled = false;
				// An unlocked mission followed by a locked one is the newest reachable mission,
				// and only it gets the tweens; with missions 0 to 4 unlocked and 5 locked, only
				// item 4 animates.
				if (uiGetter.missionItems[i].btMission.GetComponent<UIButton>().normalSprite != "94"
					&& uiGetter.missionItems[i + 1].btMission.GetComponent<UIButton>().normalSprite == "94")
				{
					uiGetter.missionItems[i].currentmission.GetComponent<TweenAlpha>().enabled = true;
					uiGetter.missionItems[i].currentmission.GetComponent<TweenScale>().enabled = true;
					uiGetter.missionItems[i].btMission.GetComponent<TweenPosition>().enabled = true;
					uiGetter.missionItems[i].btMission.GetComponent<UIButtonOffset>().enabled = false;
				}				
			}
			else
			{
				uiGetter.missionItems[i].currentmission.GetComponent<UISprite>().enabled = false;
				uiGetter.missionItems[i].currentmissiondot.GetComponent<UISprite>().enabled = false;
				uiGetter.missionItems[i].btMission.GetComponent<TweenPosition>().enabled = false;
			}
		}
		// The final item has no successor to compare with, so its markers and position tween are
		// always turned off.
		uiGetter.missionItems[(uiGetter.missionItems.Length - 1)].currentmission.GetComponent<UISprite>().enabled = false;
		uiGetter.missionItems[(uiGetter.missionItems.Length - 1)].currentmissiondot.GetComponent<UISprite>().enabled = false;
		uiGetter.missionItems[(uiGetter.missionItems.Length - 1)].btMission.GetComponent<TweenPosition>().enabled = false;
	}

	private void refreshChapterTxt ()
	{
		uiGetter.txtChapter.text = GameTextDes.Instance.text_title_lv + " " + (currentChapter + 1);
	}

	private void refreshLastNextBt ()
	{
		// Chapter 0 disables the previous arrow and chapter 8 the next arrow, matching the nine
		// pages that show sets on the list.
		if (currentChapter == 0)
		{
			uiGetter.btLastChapter.GetComponent<UIButton>().isEnabled = false;
			uiGetter.btNextChapter.GetComponent<UIButton>().isEnabled = true;
		}
		else if (currentChapter == 8)
		{
			uiGetter.btLastChapter.GetComponent<UIButton>().isEnabled = true;
			uiGetter.btNextChapter.GetComponent<UIButton>().isEnabled = false;
		}
		else
		{
			uiGetter.btLastChapter.GetComponent<UIButton>().isEnabled = true;
			uiGetter.btNextChapter.GetComponent<UIButton>().isEnabled = true;
		}
	}

	private void refreshMissionTxt ()
	{
		for (int i = 0; i < (uiGetter.missionItems.Length); i++)
		{
			uiGetter.missionItems[i].txtNum.text = GameTextDes.Instance.text_tile_mission + "  " + (i + 1).ToString();
		}
	}

	private void refreshStarCount ()
	{
		int currentStarCount = 0;
		// Sums stars for indices below getUnlockedMission, so the newest unlocked mission is left
		// out; with an unlocked index of 3, missions 0, 1 and 2 count.
		for (int i = 0; i < GameController.getUnlockedMission(); i++)
		{
			currentStarCount+= GameData.missionStarList[i];
		}

		starCount = currentStarCount;
		uiGetter.txtStarCount.text = currentStarCount.ToString();
	}

	public override void show ()
	{
		base.show();
		// move2next derives its right-hand limit from chapterCount, so it is set before any paging
		// can happen.
		uiGetter.chapterList.chapterCount = 9;
		
		this.refreshChapterListView();
		
		Platform.showFeatureView();

		GameController.gameMode = GameMode.CAREER;

		// The list jumps straight to the saved chapter without animation, and the label and arrows
		// are then refreshed from the same index.
		this.currentChapter = GameController.getChapterIndex();
		uiGetter.chapterList.showChapter(this.currentChapter);

		this.refreshChapterTxt();
		this.refreshLastNextBt();
		this.refreshMissionTxt();
		this.refreshStarCount();

		uiGetter.tip.SetActive(false);
	}

	public override void showImp ()
	{
		base.showImp ();
		UIHead.instance.showImp();
	}

	private void showStarHint (int needCount)
	{
		uiGetter.txtHintCollectStar.text = "Collect " + needCount + " stars to unlock";

		uiGetter.tip.SetActive(true);
		uiGetter.animHintCollectStar.Play();
	}

	private void Update ()
	{
		// A press anywhere hides the star hint, but only after its show animation has finished, so
		// the hint is not cut off mid-play.
		if (Input.GetMouseButtonDown(0))
		{
			if (uiGetter.txtHintCollectStar.enabled && !uiGetter.animHintCollectStar.isPlaying)
			{
				uiGetter.animHintCollectStar.Play("ui_chapter_star_hint_hide");
			}
		}
	}
}
