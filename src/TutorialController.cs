/*
 * Runs one tutorial prompt at a time. Game code calls the public on… hooks, and each hook asks
 * canStartNewTutorial whether a tutorial type may run, may store a highlight position, and then
 * startNewTutroial loads that type's TutorialData and sets up the screen through
 * onInternalTutorialEnter. Update moves tutorialState from TUTORIAL_SHOW (wait showTime) to
 * TUTORIAL_ING (wait for the tap, flick, tilt, button click or timeout) to TUTORIAL_HIDE (wait
 * hideTime) and back to NULL. At that point onInternalTutorialEnd undoes the setup, marks the type
 * complete in GameData and may chain the next type. While a tutorial runs, input is narrowed to
 * the highlighted buttons and their click handlers are swapped for onButtonClick. The game may
 * also be paused, and then timing uses real time and animations go through PlayAnimationWhenPause.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TutorialController : MonoInstance<TutorialController>
{
	public const int TUTURIAL_AMOUNTS = 45;

	/// <summary>
	/// Phase of the running tutorial. NULL means none is active, and canStartNewTutorial requires
	/// NULL before another tutorial can begin.
	/// </summary>
	public TutorialController.TutorialState tutorialState;

	/// <summary>
	/// Type being shown. canStartNewTutorial sets it as a side effect, so a caller that gets true
	/// but then decides not to start must set it back to NULL_STAR, as onGunnerCameraLookDirection
	/// does.
	/// </summary>
	public TutorialType currentTutorialType;

	/// <summary>
	/// Data for currentTutorialType, loaded in startNewTutroial. Update, endCurrentTutoial and
	/// endHighlight read it, so it has to be set whenever tutorialState is not NULL.
	/// </summary>
	public TutorialData currentTutotialData;

	public AnimationClip animClipImgHightlight;

	public AnimationClip animClipBtHighLight;

	public UISprite currentHighlightImg;

	public GameObject currentBt;

	public GameObject currentBt2;

	public UIBase currentUI;

	public GameObject ojNormalFinger;

	public GameObject ojNormalFinger2;

	public Transform fingerPosHolder;

	public GameObject[] ojFingerList;

	public GameObject ojSelectCtrl;

	public GameObject txtTouchToContinue;

	public GameObject ojRubZombieHint;

	public GameObject ojDescribe;

	public UILabel txtDescribe;

	public UISprite imgDescribeBack;

	/// <summary>
	/// True while the game is paused for a tutorial. It switches Update to real-time deltas and
	/// switches playAnim and stopAnim to PlayAnimationWhenPause.
	/// </summary>
	public bool isPauseGame;

	/// <summary>
	/// Seconds spent in the current phase. setState zeroes it, and in TUTORIAL_ING it counts
	/// flick-hold time or the fixed wait.
	/// </summary>
	private float timeFlag;

	private float preTouchTime;

	/// <summary>
	/// Real-time stamp of the previous Update while paused; each paused frame's delta is measured
	/// against it.
	/// </summary>
	private float lastRealTime;

	private bool isShowDescribe;

	private bool isRightTilt;

	private bool isLeftTilt;

	/// <summary>
	/// Selects the darker show2/hide2 describe animations. It is set on entry to GAME_COMPLETE and
	/// GET_THREE_STARS_LOTTERY and cleared when they end.
	/// </summary>
	private bool isDestribeBackMoreBlack;

	private bool isBtClicked;

	private bool isBt2Clicked;

	/// <summary>
	/// Anchor for the highlight fingers. Hooks set it before starting a tutorial,
	/// onInternalTutorialEnter may override it, and startHighlight reads it, so it must be assigned
	/// before startNewTutroial runs. Its units depend on the source: world2sceenPos gives scaled
	/// screen pixels, highway hooks give UI-camera world points, and constants are written in
	/// directly.
	/// </summary>
	private Vector2 highLightSceenPos;

	/// <summary>
	/// Cached onButtonClick delegate that is attached to the highlighted buttons.
	/// </summary>
	private UIEventListener.VoidDelegate btClickEvent;

	/// <summary>
	/// Taps counted toward a double tap. It is reset on entry and whenever more than 0.5 s passes
	/// between taps.
	/// </summary>
	private int countTouch;

	public TutorialType forceStartTutorial = TutorialType.NULL_STAR;

	public int[] directionsZombieCount = new int[4];

	/// <summary>
	/// Zombies reported near the car, one list per CarDirection cast to int, four slots in all.
	/// onGunnerZombieNear fills them, onGunnerCameraLookDirection reads them and reset empties
	/// them.
	/// </summary>
	[NonSerialized]
	public List<Zombie>[] directionsNearZombies = new List<Zombie>[]
	{
		new List<Zombie>(),
		new List<Zombie>(),
		new List<Zombie>(),
		new List<Zombie>()
	};

	/// <summary>
	/// Copy of the single highlighted button's own click handlers. It is taken on tutorial entry,
	/// then re-attached and invoked by restoreAndInvokeCurrentButtonEvents.
	/// </summary>
	private List<UIEventListener.VoidDelegate> btEventListBackup = new List<UIEventListener.VoidDelegate>();

	/// <summary>
	/// Indexed by highlightType - FINGER_UP, so its up/down/left/right order must match
	/// ojFingerList and the order of the consecutive FINGER_* highlight values.
	/// </summary>
	private string[] animFingerPointAnimList = new string[]
	{
		"tutorial_finger_up",
		"tutorial_finger_down",
		"tutorial_finger_left",
		"tutorial_finger_right"
	};

	private string animNameDescribeHide = "tutorial_describle_hide";

	private string animNameDescribeHide2 = "tutorial_describle_hide2";

	private string animNameDescribeShow = "tutorial_describle_show";

	private string animNameDescribeShow2 = "tutorial_describle_show2";

	private string animNameFinger_lotteryFlick = "tutorial_lottery_flick";

	private string animNameFinger_setHandgrenade = "tutorial_set_handgrenade";

	private string animNameFinger_setLandmine = "tutorial_set_landmine";

	/// <summary>
	/// Type named as the successor of the last finished tutorial. While it is not NULL_STAR,
	/// canStartNewTutorial refuses every other type. It only changes in onInternalTutorialEnd, so
	/// if the successor cannot start yet, all other tutorials stay blocked until it does.
	/// </summary>
	private TutorialType nextTutorial = TutorialType.NULL_STAR;

	private string animNameFingerClick = "tutorial_click";

	private string animNameFingerClick2 = "tutorial_click_left";

	private string animNameFingerDoubleTap = "tutorial_double_click";

	private string animNameFingerFlick = "tutorial_flick_leftright";

	private string animNameImgHighlight = "tutorial_img_highlight";

	public TutorialController()
    {
    }

	private void Awake()
	{
		base.Awake();
		// Delegates compare by target and method, so the new onButtonClick delegates built in
		// onInternalTutorialEnd still remove the one attached through this field.
		this.btClickEvent = new UIEventListener.VoidDelegate(this.onButtonClick);
	}

	/// <summary>
	/// Copies the current button's handler list into btEventListBackup so the handlers survive
	/// onInternalTutorialEnter clearing onClick. With no current button it logs an error and leaves
	/// the backup list as it was.
	/// </summary>
	private void backupCurrentButtonEvents()
	{
		if (P_UIUpgrade.instance != null && this.currentBt == P_UIUpgrade.instance.uiGetter.btBuy)
		{
			Debug.Log("111111");
		}
		if (this.currentBt == null)
		{
			Debug.LogError("current bt is null");
			return;
		}
		// Items are copied into this class's own list, so the backup does not depend on the list
		// object that UIBase.GetEventList returns.
		this.btEventListBackup.Clear();
		List<UIEventListener.VoidDelegate> eventList = UIBase.GetEventList(this.currentBt);
		for (int i = 0; i < eventList.Count; i++)
		{
			this.btEventListBackup.Add(eventList[i]);
		}
	}

	/// <summary>
	/// Gate used by every hook. It needs tutorials enabled, no tutorial in any phase, no pending
	/// successor other than this type, this type not completed and its needAfterTutorial completed.
	/// On success currentTutorialType stays set to type; if only the completion checks fail, it is
	/// reset to NULL_STAR.
	/// </summary>
	private bool canStartNewTutorial(TutorialType type)
	{
		if (GameController.isAddTutorial)
		{
			if (this.tutorialState != TutorialController.TutorialState.NULL)
			{
				return false;
			}
			if (this.nextTutorial != type && this.nextTutorial != TutorialType.NULL_STAR)
			{
				return false;
			}
			this.currentTutorialType = type;
			// Example: if type is not done but its needAfterTutorial is, this returns true. A type
			// whose own flag is already set returns false even when it is the pending successor.
			if (!this.isTutorialCompleted(this.currentTutorialType) && this.isAfterTutorialCompleted(this.currentTutorialType))
			{
				return true;
			}
			this.currentTutorialType = TutorialType.NULL_STAR;
		}
		return false;
	}

	/// <summary>
	/// Begins the hide phase. It stops the operation-specific finger or touch prompt, plays the
	/// describe hide animation, stops the highlight effects and moves to TUTORIAL_HIDE. Cleanup
	/// that must wait for the hide animation happens in onInternalTutorialEnd once hideTime has
	/// elapsed.
	/// </summary>
	private void endCurrentTutoial()
	{
		switch (this.currentTutotialData.operationType)
		{
		case TutorialOperationType.FLICK:
			this.ojNormalFinger.animation.Stop();
			this.ojNormalFinger.SetActiveRecursively(false);
			break;
		case TutorialOperationType.TAP_SCEEN:
			if (this.currentTutotialData.operationType == TutorialOperationType.TAP_SCEEN)
			{
				this.txtTouchToContinue.SetActiveRecursively(false);
			}
			break;
		}
		// These three types animate ojNormalFinger on entry whatever their operation type, so it
		// is hidden here too.
		if (this.currentTutorialType == TutorialType.G_LANDMIND || this.currentTutorialType == TutorialType.G_HAND_GRENADE || this.currentTutorialType == TutorialType.LOTTERY_SLIDE_ROTATE)
		{
			this.ojNormalFinger.animation.Stop();
			this.ojNormalFinger.SetActiveRecursively(false);
		}
		if (this.isShowDescribe)
		{
			// Uses the same variant as the show animation did; isDestribeBackMoreBlack is only
			// reset later, in onInternalTutorialEnd.
			if (!this.isDestribeBackMoreBlack)
			{
				this.playAnim(this.ojDescribe.animation, this.animNameDescribeHide);
			}
			else
			{
				this.playAnim(this.ojDescribe.animation, this.animNameDescribeHide2);
			}
		}
		if (this.currentHighlightImg != null)
		{
			this.stopAnim(this.currentHighlightImg.animation, this.animNameImgHighlight);
		}
		this.endHighlight();
		// H_HINT_FIRE turns on the right-pointing finger (index 3) in onInternalTutorialEnter
		// rather than in startHighlight, so it is turned off here on its own.
		if (this.currentTutorialType == TutorialType.H_HINT_FIRE)
		{
			int rightFingerIndex = 3;
			this.ojFingerList[rightFingerIndex].active = false;
			this.stopAnim(this.ojFingerList[rightFingerIndex].animation, this.animFingerPointAnimList[rightFingerIndex]);
		}
		this.setState(TutorialController.TutorialState.TUTORIAL_HIDE);
	}

	/// <summary>
	/// Reverses startHighlight for the current highlightType: the click fingers, the double-tap
	/// finger or one of the four directional fingers.
	/// </summary>
	private void endHighlight()
	{
		if (this.currentTutotialData.highlightType != TutorialHighlightType.NULL)
		{
			if (this.currentTutotialData.highlightType == TutorialHighlightType.PRESS_BUTTON)
			{
				this.stopAnim(this.ojNormalFinger.animation, this.animNameFingerClick);
				this.stopAnim(this.ojNormalFinger2.animation, this.animNameFingerClick2);
				this.ojNormalFinger.SetActiveRecursively(false);
				this.ojNormalFinger2.SetActiveRecursively(false);
			}
			else if (this.currentTutotialData.highlightType == TutorialHighlightType.DOUBLE_TAP)
			{
				this.stopAnim(this.ojNormalFinger.animation, this.animNameFingerDoubleTap);
				this.ojNormalFinger.SetActiveRecursively(false);
			}
			else
			{
				// Example: FINGER_UP gives 0, and a highlightType three values after FINGER_UP
				// gives 3, the right-pointing entry of animFingerPointAnimList.
				int fingerIndex = this.currentTutotialData.highlightType - TutorialHighlightType.FINGER_UP;
				this.ojFingerList[fingerIndex].active = false;
				this.stopAnim(this.ojFingerList[fingerIndex].animation, this.animFingerPointAnimList[fingerIndex]);
			}
		}
	}

	/// <summary>
	/// True when the prerequisite named in this type's data is done. Prerequisites outside the
	/// tracked range count as done through isTutorialCompleted.
	/// </summary>
	private bool isAfterTutorialCompleted(TutorialType type)
	{
		return this.isTutorialCompleted(TutorialDataGetter.getTutorialData(type).needAfterTutorial);
	}

	public bool isTutorialCompleted(TutorialType type)
	{
		// Any type outside 0..44 is reported as completed, which keeps the array index in range;
		// TUTURIAL_AMOUNTS must match the length of GameData.tutorialCompleteList.
		return (int)type < 0 || (int)type >= TUTURIAL_AMOUNTS || GameData.tutorialCompleteList[(int)type];
	}

	/// <summary>
	/// Starts type if the gate allows it and reports whether it did. Hooks that have to compute a
	/// highlight position call canStartNewTutorial and startNewTutroial themselves, so the position
	/// is only computed once the tutorial is allowed.
	/// </summary>
	private bool judgeAndStartNewTutorial(TutorialType type)
	{
		if (!this.canStartNewTutorial(type))
		{
			return false;
		}
		this.startNewTutroial();
		return true;
	}

	/// <summary>
	/// Sets the back-button lock on whichever of the four scene controllers exist; unlockBackButton
	/// clears the same four.
	/// </summary>
	private void lockBackButton()
	{
		if (MonoInstance<H_GameStateController>.instance != null)
		{
			MonoInstance<H_GameStateController>.instance.isLockBackButton = true;
		}
		if (MonoInstance<GameStateController>.instance != null)
		{
			MonoInstance<GameStateController>.instance.isLockBackButton = true;
		}
		if (MonoInstance<GameMenuController>.instance != null)
		{
			MonoInstance<GameMenuController>.instance.isLockBackButton = true;
		}
		if (MonoInstance<P_GameStateController>.instance != null)
		{
			MonoInstance<P_GameStateController>.instance.isLockBackButton = true;
		}
	}

	/// <summary>
	/// Blocks input on the stable UI and the current screen, then re-enables the colliders of the
	/// highlighted buttons so that only they respond.
	/// </summary>
	private void lockCurrentButtons()
	{
		MonoInstance<UISwitcher>.instance.extraIgnoreStableUIInput();
		if (this.currentUI != null)
		{
			this.currentUI.extraIgnoreInput();
		}
		if (this.currentBt != null)
		{
			this.currentBt.GetComponent<BoxCollider>().enabled = true;
		}
		if (this.currentBt2 != null)
		{
			this.currentBt2.GetComponent<UIButton>().collider.enabled = true;
		}
	}

	/// <summary>
	/// Only counts clicks during TUTORIAL_ING of a BUTTON_CLICK tutorial. With two buttons both
	/// must be clicked, in either order. For H_LEFT_RIGHT_BUTTON, pressing right sets isBtClicked
	/// and waits; a later left press finds it set and ends the tutorial. Repeated clicks on the
	/// same button do not end it.
	/// </summary>
	public void onButtonClick(GameObject bt)
	{
		if (this.currentTutorialType != TutorialType.NULL_STAR && this.tutorialState == TutorialController.TutorialState.TUTORIAL_ING && this.currentTutotialData.operationType == TutorialOperationType.BUTTON_CLICK)
		{
			if (bt == this.currentBt)
			{
				this.isBtClicked = true;
				if (this.currentBt2 == null || this.isBt2Clicked)
				{
					this.endCurrentTutoial();
				}
			}
			else if (bt == this.currentBt2)
			{
				this.isBt2Clicked = true;
				if (this.isBtClicked)
				{
					this.endCurrentTutoial();
				}
			}
		}
	}

	public void onCarportCanPlay()
	{
		this.judgeAndStartNewTutorial(TutorialType.CARPORT_PLAY);
	}

	public void onCarportEnter()
	{
		this.judgeAndStartNewTutorial(TutorialType.CARPORT_ENTER);
	}

	public void onGameComplete()
	{
		// The anchor is set before the gate and is only used if GAME_COMPLETE actually starts.
		this.highLightSceenPos = new Vector2(-1.6f, 0.55f);
		this.judgeAndStartNewTutorial(TutorialType.GAME_COMPLETE);
	}

	public void onGunnerBonusZombieDie(Transform trans)
	{
		if (this.canStartNewTutorial(TutorialType.G_HINT_BONUS_ZOMBIE))
		{
			this.highLightSceenPos = this.world2sceenPos(trans.position + Vector3.up * 2f);
			this.startNewTutroial();
		}
	}

	/// <summary>
	/// Works out which way the camera faces from its yaw and points the fire hint at the most
	/// recently reported zombie in that direction. Each direction owns a 45° sector centred on 0,
	/// 90, 180 or 270 degrees, and a yaw between sectors, say 45°, starts nothing. Example: a yaw
	/// of 100 lies in 67.5–112.5, so RIGHT is chosen.
	/// </summary>
	public void onGunnerCameraLookDirection(Transform cameraTrans)
	{
		if (this.canStartNewTutorial(TutorialType.G_HINT_FIRE))
		{
			float yaw = cameraTrans.eulerAngles.y;
			if (yaw < 0f)
			{
				yaw += 360f;
			}
			CarDirection direction = CarDirection.NULL;
			float halfSector = 22.5f;
			if (yaw < halfSector || yaw > 360f - halfSector)
			{
				direction = CarDirection.FORWARD;
			}
			else if (yaw > 90f - halfSector && yaw < 90f + halfSector)
			{
				direction = CarDirection.RIGHT;
			}
			else if (yaw > 180f - halfSector && yaw < 180f + halfSector)
			{
				direction = CarDirection.BACK;
			}
			else if (yaw > 270f - halfSector && yaw < 270f + halfSector)
			{
				direction = CarDirection.LEFT;
			}
			if (direction == CarDirection.NULL)
			{
				// The gate already set currentTutorialType, so it is reset here because no
				// tutorial is started.
				this.currentTutorialType = TutorialType.NULL_STAR;
			}
			else
			{
				List<Zombie> list = this.directionsNearZombies[(int)direction];
				if (list.Count > 0)
				{
					// The last element is the most recently reported zombie; the anchor is raised
					// 2 units above it.
					Vector3 targetPos = list[list.Count - 1].transform.position + Vector3.up * 2f;
					this.highLightSceenPos = this.world2sceenPos(targetPos);
					this.startNewTutroial();
				}
				else
				{
					this.currentTutorialType = TutorialType.NULL_STAR;
				}
			}
		}
	}

	public void onGunnerCarDamage(float remainPercent)
	{
		if (this.canStartNewTutorial(TutorialType.G_FIRST_BLOOD))
		{
			this.highLightSceenPos = new Vector2(-0.6f, 0.8f);
			this.startNewTutroial();
		}
	}

	public void onGunnerEnter()
	{
		this.judgeAndStartNewTutorial(TutorialType.G_WELCOM);
	}

	public void onGunnerNightModeEnter()
	{
		this.judgeAndStartNewTutorial(TutorialType.HINT_NIGHT_VISION);
	}

	/// <summary>
	/// From mission 2 on, the weapon-switch tutorial is offered at start instead of the fire-button
	/// one.
	/// </summary>
	public void onGunnerStart()
	{
		if (GameData.unlockedMission >= 2)
		{
			this.judgeAndStartNewTutorial(TutorialType.G_SWITCH_WEAPON);
		}
		else
		{
			this.judgeAndStartNewTutorial(TutorialType.G_BUTTON_FIRE);
		}
	}

	/// <summary>
	/// Picks a hint by zombie kind: subType 1 or 2 of ObjectType.ZOMBIE, ZOMBIE_L2 or ZOMBIE_L3.
	/// The anchor is raised 2, 2, 3 and 4 units above the zombie respectively, and any other kind
	/// starts nothing.
	/// </summary>
	public void onGunnerZombieHit(Zombie zombie)
	{
		if (zombie.type == ObjectType.ZOMBIE)
		{
			if (zombie.subType == 1)
			{
				if (this.canStartNewTutorial(TutorialType.G_HINT_FEMALE_ZOMBIE))
				{
					this.highLightSceenPos = this.world2sceenPos(zombie.transform.position + Vector3.up * 2f);
					this.startNewTutroial();
					return;
				}
			}
			else if (zombie.subType == 2 && this.canStartNewTutorial(TutorialType.G_HINT_FAT_ZOMBIE))
			{
				this.highLightSceenPos = this.world2sceenPos(zombie.transform.position + Vector3.up * 2f);
				this.startNewTutroial();
			}
		}
		else if (zombie.type == ObjectType.ZOMBIE_L2)
		{
			if (this.canStartNewTutorial(TutorialType.G_HINT_L2_ZOMBIE))
			{
				this.highLightSceenPos = this.world2sceenPos(zombie.transform.position + Vector3.up * 3f);
				this.startNewTutroial();
			}
		}
		else if (zombie.type == ObjectType.ZOMBIE_L3 && this.canStartNewTutorial(TutorialType.G_HINT_L3_ZOMBIE))
		{
			this.highLightSceenPos = this.world2sceenPos(zombie.transform.position + Vector3.up * 4f);
			this.startNewTutroial();
		}
	}

	/// <summary>
	/// zombie.creator.toCarDirection is cast to index the four per-direction lists, and entries
	/// stay until reset is called.
	/// </summary>
	public void onGunnerZombieNear(Zombie zombie)
	{
		this.directionsNearZombies[(int)zombie.creator.toCarDirection].Add(zombie);
	}

	public void onHighwayAppearBlock(H_RoadBlock block)
	{
		if (this.canStartNewTutorial(TutorialType.H_HINT_BLOCK))
		{
			// Projected to screen pixels by the main camera, then to a world point of the UI
			// camera. The Vector2 field drops the depth, so ScreenToWorldPoint receives z = 0.
			this.highLightSceenPos = Camera.main.WorldToScreenPoint(block.transform.position - 15f * Vector3.up);
			this.highLightSceenPos = MonoInstance<UISwitcher>.instance.GetUICamera().ScreenToWorldPoint(this.highLightSceenPos);
			this.startNewTutroial();
		}
	}

	public void onHighwayAppearBonusZombie(Transform zombieTrans)
	{
		if (this.canStartNewTutorial(TutorialType.H_HINT_ZOMBIE_BONUS))
		{
			this.highLightSceenPos = Camera.main.WorldToScreenPoint(zombieTrans.position - 5f * Vector3.up);
			this.highLightSceenPos = MonoInstance<UISwitcher>.instance.GetUICamera().ScreenToWorldPoint(this.highLightSceenPos);
			this.startNewTutroial();
		}
	}

	public void onHighwayCarCollide()
	{
		if (this.canStartNewTutorial(TutorialType.H_HINT_CAR_COLLIDE))
		{
			this.highLightSceenPos = new Vector2(0.3f, 0.9f);
			this.startNewTutroial();
		}
	}

	public void onHighwayCollectFull()
	{
		if (this.canStartNewTutorial(TutorialType.H_HINT_FIRE))
		{
			this.startNewTutroial();
		}
	}

	public void onHighwayEnter()
	{
		this.judgeAndStartNewTutorial(TutorialType.H_WELCOM);
	}

	public void onHighwayStart()
	{
		if (GameData.isHighwayButtonCtrl)
		{
			this.judgeAndStartNewTutorial(TutorialType.H_LEFT_RIGHT_BUTTON);
		}
		else
		{
			this.judgeAndStartNewTutorial(TutorialType.H_TILT);
		}
	}

	/// <summary>
	/// A count of 1 or less starts the zombie-attack hint and 3 or more starts the speed-up
	/// tutorial. Exactly 2, or a null transform, starts nothing.
	/// </summary>
	public void onHighwayZombieCatch(Transform zombieTrans, int currentCount)
	{
		if (zombieTrans != null)
		{
			if (currentCount <= 1)
			{
				if (this.canStartNewTutorial(TutorialType.H_HINT_ZOMBIE_ATTACK))
				{
					this.highLightSceenPos = Camera.main.WorldToScreenPoint(zombieTrans.position + Vector3.up * 2f);
					this.highLightSceenPos = MonoInstance<UISwitcher>.instance.GetUICamera().ScreenToWorldPoint(this.highLightSceenPos);
					this.startNewTutroial();
					return;
				}
			}
			else if (currentCount >= 3)
			{
				this.judgeAndStartNewTutorial(TutorialType.H_SPEED_UP);
			}
		}
	}

	/// <summary>
	/// Runs once the hide phase has finished and tutorialState is already NULL. It undoes per-type
	/// setup, resumes the game, restores input, detaches onButtonClick and marks the type complete.
	/// Then it either chains the successor or clears the current tutorial.
	/// </summary>
	private void onInternalTutorialEnd()
	{
		switch (this.currentTutorialType)
		{
		case TutorialType.H_CHOOSE_CONTROL:
			this.ojSelectCtrl.SetActiveRecursively(false);
			break;
		case TutorialType.H_TILT:
			MonoInstance<H_GameStateController>.instance.isPauseGameProgress = false;
			break;
		case TutorialType.H_LEFT_RIGHT_BUTTON:
			MonoInstance<H_GameStateController>.instance.isPauseGameProgress = false;
			break;
		case TutorialType.G_BUTTON_FIRE:
			MonoInstance<GameStateController>.instance.isPauseCreateZombie = false;
			break;
		case TutorialType.G_LANDMIND:
			MonoInstance<GameStateController>.instance.isPauseCreateZombie = false;
			MonoInstance<CameraController>.instance.enabled = true;
			break;
		case TutorialType.G_HAND_GRENADE:
			MonoInstance<GameStateController>.instance.isPauseCreateZombie = false;
			break;
		case TutorialType.GAME_COMPLETE:
			this.isDestribeBackMoreBlack = false;
			break;
		case TutorialType.GET_THREE_STARS_LOTTERY:
			this.ojDescribe.transform.FindChild("img_describle_back").GetComponent<UISprite>().SetDimensions(630, 234);
			this.txtDescribe.fontSize = 27;
			this.txtTouchToContinue.transform.localPosition = new Vector3(234f, 55f, 0f);
			this.isDestribeBackMoreBlack = false;
			break;
		case TutorialType.LOTTERY_ENTER:
			UILottery.instance.setRotateble(true);
			break;
		case TutorialType.H_HINT_ZOMBIE_ATTACK:
			this.ojRubZombieHint.SetActiveRecursively(false);
			break;
		case TutorialType.OPEN_NIGHT_VISION:
			UIPrepare.instance.enableTasksView(true);
			break;
		}
		if (this.isShowDescribe)
		{
			this.isShowDescribe = false;
			this.ojDescribe.SetActiveRecursively(false);
		}
		if (this.isPauseGame)
		{
			this.resumeGame();
		}
		this.unlockBackButton();
		this.unlockCurrentButtons();
		// unlockCurrentButtons needs currentUI, so currentUI is cleared only after that call.
		this.currentUI = null;
		// Kept because currentBt is cleared below while its handlers still have to be restored.
		GameObject lessonBt = this.currentBt;
		if (this.currentBt != null)
		{
			UIEventListener.Get(this.currentBt).onClick -= new UIEventListener.VoidDelegate(this.onButtonClick);
			this.currentBt = null;
		}
		if (this.currentBt2 != null)
		{
			UIEventListener.Get(this.currentBt2).onClick -= new UIEventListener.VoidDelegate(this.onButtonClick);
			this.currentBt2 = null;
		}
		this.currentHighlightImg = null;
		// Marked before chaining, so the successor's gate and any later call see this type as
		// done.
		GameData.tutorialCompleteList[(int)this.currentTutorialType] = true;
		this.nextTutorial = this.currentTutotialData.nextTutorial;
		if (this.nextTutorial != TutorialType.NULL_STAR)
		{
			// Restored before the successor starts. Entering the successor may back up a new
			// button, and backupCurrentButtonEvents clears the shared backup list first.
			if (lessonBt != null)
			{
				this.restoreAndInvokeCurrentButtonEvents(lessonBt);
			}
			this.judgeAndStartNewTutorial(this.nextTutorial);
		}
		else
		{
			// Cleared before restoring, so handlers invoked by the restore run with no tutorial
			// active and may start one themselves.
			this.currentTutorialType = TutorialType.NULL_STAR;
			this.currentTutotialData = null;
			if (lessonBt != null)
			{
				this.restoreAndInvokeCurrentButtonEvents(lessonBt);
			}
		}
	}

	/// <summary>
	/// Per-type setup picks the screen whose input is narrowed, the button to press, an image to
	/// pulse and any extra state, such as pausing zombie spawns, granting an item or fixing a
	/// highlight anchor. It then shows the description, pauses if the data asks, locks input, shows
	/// the highlight and prepares the state for the required input.
	/// </summary>
	private void onInternalTutorialEnter()
	{
		switch (this.currentTutorialType)
		{
		case TutorialType.H_WELCOM:
			this.currentUI = UIPrepare.instance;
			break;
		case TutorialType.H_PRESS_TO_START:
			this.currentUI = UIPrepare.instance;
			this.currentBt = UIPrepare.instance.uiGetter.btPlay;
			break;
		case TutorialType.H_HINT_BLOCK:
			this.currentUI = H_UIPlaying.instance;
			break;
		case TutorialType.H_HINT_ZOMBIE_BONUS:
			this.currentUI = H_UIPlaying.instance;
			break;
		case TutorialType.H_HINT_ZOMBIE_ATTACK:
			this.currentUI = H_UIPlaying.instance;
			this.ojRubZombieHint.SetActiveRecursively(true);
			break;
		case TutorialType.H_SPEED_UP:
			// Makes sure at least one speed-up is available for the taught button: 0 becomes 1 and
			// the HUD counter is refreshed. The health-bag, landmine and hand-grenade cases below
			// do the same.
			if (MonoInstance<H_Car>.instance.currentSpeedUp <= 0)
			{
				MonoInstance<H_Car>.instance.currentSpeedUp = 1;
				H_UIPlaying.instance.refreshSpeedUpAmounts(MonoInstance<H_Car>.instance.currentSpeedUp, MonoInstance<H_Car>.instance.property_speedUpAmounts);
			}
			this.highLightSceenPos = new Vector2(-1.6f, -0.55f);
			this.currentUI = H_UIPlaying.instance;
			break;
		case TutorialType.H_HINT_FIRE:
		{
			Debug.Log("this.currentTutorialType=TutorialType.H_HINT_FIRE?????" + this.currentTutorialType);
			this.currentUI = H_UIPlaying.instance;
			this.currentBt = H_UIPlaying.instance.uiGetter.btFire;
			this.currentHighlightImg = H_UIPlaying.instance.uiGetter.imgCollectProgress;
			Vector2 fingerPos = new Vector2(486.4f, -112f);
			// Set directly rather than through pauseGame, so the finger animation below goes
			// through PlayAnimationWhenPause.
			this.isPauseGame = true;
			int rightFingerIndex = 3;
			this.fingerPosHolder.position = new Vector3(fingerPos.x, fingerPos.y, this.fingerPosHolder.position.z);
			Debug.Log("this.fingerPosHolder.localPosition=" + this.fingerPosHolder.localPosition + "this.fingerPosHolder .position=" + this.fingerPosHolder.position);
			this.ojFingerList[rightFingerIndex].active = true;
			this.playAnim(this.ojFingerList[rightFingerIndex].animation, this.animFingerPointAnimList[rightFingerIndex]);
			break;
		}
		case TutorialType.H_HINT_CAR_COLLIDE:
			this.currentUI = H_UIPlaying.instance;
			this.currentHighlightImg = H_UIPlaying.instance.uiGetter.imgHealthProgress;
			break;
		case TutorialType.H_USE_ADD_HEALTH:
			if (GameData.healthBags <= 0)
			{
				GameData.healthBags = 1;
				H_UIPlaying.instance.refreshHealthBagNum(1);
			}
			this.currentUI = H_UIPlaying.instance;
			this.currentBt = H_UIPlaying.instance.uiGetter.btHealthAdd;
			break;
		case TutorialType.H_CHOOSE_CONTROL:
			this.ojSelectCtrl.active = true;
			if (UnityEngine.Object.FindObjectOfType(typeof(TutorialUISelectCtrl_H)) == null)
			{
				Debug.Log("1111111111");
			}
			// The control-selection panel ends the tutorial itself through this delegate instead
			// of through input handled in Update.
			MonoInstance<TutorialUISelectCtrl_H>.GetInstance().endTutorial = new TutorialController.ExternalEndTutorialEvent(this.endCurrentTutoial);
			MonoInstance<TutorialUISelectCtrl_H>.GetInstance().show();
			this.currentUI = UIPrepare.instance;
			break;
		case TutorialType.H_TILT:
			MonoInstance<H_GameStateController>.instance.isPauseGameProgress = true;
			this.currentUI = H_UIPlaying.instance;
			break;
		case TutorialType.H_LEFT_RIGHT_BUTTON:
			this.currentUI = H_UIPlaying.instance;
			this.currentBt = H_UIPlaying.instance.uiGetter.btRight;
			this.currentBt2 = H_UIPlaying.instance.uiGetter.btLeft;
			MonoInstance<H_GameStateController>.instance.isPauseGameProgress = true;
			break;
		case TutorialType.G_WELCOM:
			this.currentUI = UIPrepare.instance;
			break;
		case TutorialType.G_SWIPE_TURN_AROUND:
			this.currentUI = UIPrepare.instance;
			break;
		case TutorialType.G_PRESS_TO_START:
			this.currentUI = UIPrepare.instance;
			this.currentBt = UIPrepare.instance.uiGetter.btPlay;
			break;
		case TutorialType.G_BUTTON_FIRE:
			this.currentUI = UIPlaying.instance;
			this.currentBt = UIPlaying.instance.uiGetter.btFire;
			MonoInstance<GameStateController>.instance.isPauseCreateZombie = true;
			break;
		case TutorialType.G_HINT_FIRE:
			this.currentUI = UIPlaying.instance;
			this.currentBt = UIPlaying.instance.uiGetter.btFire;
			break;
		case TutorialType.G_FIRST_BLOOD:
			this.currentHighlightImg = UIPlaying.instance.uiGetter.imgHealthProgress;
			break;
		case TutorialType.G_USE_ADD_HEALTH:
			if (GameData.healthBags <= 0)
			{
				GameData.healthBags = 1;
				UIPlaying.instance.refreshHealthBagNum(1);
			}
			this.currentUI = UIPlaying.instance;
			this.currentBt = UIPlaying.instance.uiGetter.btHealthBag;
			break;
		case TutorialType.G_SWITCH_WEAPON:
			this.currentUI = UIPlaying.instance;
			this.currentBt = UIPlaying.instance.uiGetter.btRocket;
			break;
		case TutorialType.G_HINT_ITEM:
			this.currentUI = UIPlaying.instance;
			// Health is set to half of its maximum and the HUD is updated to match.
			MonoInstance<Car>.instance.healFlag = 0.5f * MonoInstance<Car>.instance.property_health;
			UIPlaying.instance.updateHealth(MonoInstance<Car>.instance.healFlag, MonoInstance<Car>.instance.property_health);
			this.highLightSceenPos = new Vector2(1.3f, -0.1f);
			break;
		case TutorialType.G_LANDMIND:
			if (GameData.landmines <= 0)
			{
				GameData.landmines = 1;
				UIPlaying.instance.refreshLandmineNum(1);
			}
			this.currentUI = UIPlaying.instance;
			this.currentBt = UIPlaying.instance.uiGetter.btLandmine;
			MonoInstance<GameStateController>.instance.isPauseCreateZombie = true;
			this.ojNormalFinger.SetActiveRecursively(true);
			this.playAnim(this.ojNormalFinger.animation, this.animNameFinger_setLandmine);
			break;
		case TutorialType.G_HAND_GRENADE:
			MonoInstance<CameraController>.instance.startLerpRotate(1f);
			if (GameData.handGrenades <= 0)
			{
				GameData.handGrenades = 1;
				UIPlaying.instance.refreshHandGrenadeNum(1);
			}
			this.currentUI = UIPlaying.instance;
			this.currentBt = UIPlaying.instance.uiGetter.btHandGrenade;
			MonoInstance<GameStateController>.instance.isPauseCreateZombie = true;
			this.ojNormalFinger.SetActiveRecursively(true);
			this.playAnim(this.ojNormalFinger.animation, this.animNameFinger_setHandgrenade);
			break;
		case TutorialType.G_HINT_BLOOD:
			this.highLightSceenPos = new Vector2(-0.8f, 0.75f);
			this.currentUI = UIPlaying.instance;
			this.currentHighlightImg = UIPlaying.instance.uiGetter.imgHealthProgress;
			break;
		case TutorialType.GAME_COMPLETE:
			this.currentUI = UIGameComplete.instance;
			this.isDestribeBackMoreBlack = true;
			break;
		case TutorialType.GET_THREE_STARS_LOTTERY:
			this.currentUI = UIGameComplete.instance;
			this.currentBt = UIGameComplete.instance.uiGetter.btLottery;
			this.isDestribeBackMoreBlack = true;
			break;
		case TutorialType.LOTTERY_ENTER:
			this.currentUI = UILottery.instance;
			UILottery.instance.setRotateble(false);
			break;
		case TutorialType.LOTTERY_SLIDE_ROTATE:
			this.currentUI = UILottery.instance;
			this.ojNormalFinger.SetActiveRecursively(true);
			this.playAnim(this.ojNormalFinger.animation, this.animNameFinger_lotteryFlick);
			break;
		case TutorialType.LOTTERY_CLAIM:
			this.currentUI = UILottery.instance;
			this.currentBt = UILottery.instance.uiGetter.btClaim;
			break;
		case TutorialType.LOTTERY_NEED_NOCE_MORE:
			this.currentUI = UILottery.instance;
			this.currentBt = UILottery.instance.uiGetter.btOnceMore;
			break;
		case TutorialType.CARPORT_ENTER:
			this.currentUI = P_UICarport.instance;
			break;
		case TutorialType.ROCKET_VIEW_ENTER:
			this.currentUI = P_UICarport.instance;
			this.currentBt = P_UICarport.instance.uiGetter.btUpgradeRocket;
			break;
		case TutorialType.ROCKET_BUY:
		{
			// Adds the first rocket price to the player's money before pointing at the buy button,
			// and turns off the confirm dialog so a single click buys.
			int rocketPrice = GameController.rocketPriceList[0];
			GameData.money += rocketPrice;
			UIHead.instance.refreshMoney(GameData.money);
			this.currentUI = P_UIUpgrade.instance;
			this.currentBt = P_UIUpgrade.instance.uiGetter.btBuy;
			P_UIUpgrade.instance.isBuyShowSureDialog = false;
			break;
		}
		case TutorialType.ROCKET_BUY_BACK:
			this.currentUI = P_UIUpgrade.instance;
			this.currentBt = UIHead.instance.uiGetter.btBack;
			break;
		case TutorialType.CARPORT_PLAY:
			this.currentUI = P_UICarport.instance;
			this.currentBt = P_UICarport.instance.uiGetter.btPlay;
			// The anchor is taken from the button's world position, 0.3 below it.
			this.highLightSceenPos = new Vector2(this.currentBt.transform.position.x, this.currentBt.transform.position.y - 0.3f);
			break;
		case TutorialType.PRESS_ENDLESS_MODE_BUTTON:
			this.currentUI = UIMainMenu.instance;
			this.currentBt = UIMainMenu.instance.uiGetter.btEndlessMode;
			break;
		case TutorialType.ENTER_MODE_SELECT:
			this.currentUI = UIGameMode.instance;
			break;
		case TutorialType.HINT_NIGHT_VISION:
			this.currentUI = UIPrepare.instance;
			break;
		case TutorialType.OPEN_NIGHT_VISION:
			this.currentUI = UIPrepare.instance;
			this.currentBt = UIPrepare.instance.uiGetter.btNightVision;
			break;
		}
		// A description of two characters or fewer counts as absent, so no text panel is shown.
		if (this.currentTutotialData.describe.Length > 2)
		{
			this.isShowDescribe = true;
		}
		else
		{
			this.isShowDescribe = false;
		}
		// Pausing comes before the animations below, so playAnim already takes the paused path for
		// them.
		if (this.currentTutotialData.isPause)
		{
			this.pauseGame();
		}
		if (this.isShowDescribe)
		{
			this.ojDescribe.SetActiveRecursively(true);
			this.txtDescribe.text = this.currentTutotialData.describe;
			if (!this.isDestribeBackMoreBlack)
			{
				this.playAnim(this.ojDescribe.animation, this.animNameDescribeShow);
			}
			else
			{
				this.playAnim(this.ojDescribe.animation, this.animNameDescribeShow2);
			}
		}
		if (this.currentHighlightImg != null)
		{
			// An Animation component is added if there is none, and the highlight clip is
			// registered under animNameImgHighlight before it plays.
			if (this.currentHighlightImg.animation == null)
			{
				this.currentHighlightImg.gameObject.AddComponent<Animation>();
			}
			this.currentHighlightImg.animation.AddClip(this.animClipImgHightlight, this.animNameImgHighlight);
			this.playAnim(this.currentHighlightImg.animation, this.animNameImgHighlight);
		}
		this.lockBackButton();
		this.lockCurrentButtons();
		this.startHighlight();
		// Click flags are reset for every tutorial, so clicks from a previous one cannot carry
		// over.
		this.isBtClicked = false;
		this.isBt2Clicked = false;
		switch (this.currentTutotialData.operationType)
		{
		case TutorialOperationType.BUTTON_CLICK:
			// A backup is only taken for a single-button tutorial; with two buttons the backup
			// list is left as it is.
			if (this.currentBt2 == null)
			{
				this.backupCurrentButtonEvents();
			}
			// onClick is cleared so the button's own handlers do not run while the tutorial waits,
			// and only onButtonClick is attached.
			UIEventListener.Get(this.currentBt).onClick = null;
			UIBase.AddBtnDelegateEvent(this.currentBt, this.btClickEvent);
			if (this.currentBt2 != null)
			{
				UIEventListener.Get(this.currentBt2).onClick = null;
				UIBase.AddBtnDelegateEvent(this.currentBt2, this.btClickEvent);
				return;
			}
			break;
		case TutorialOperationType.FLICK:
			this.ojNormalFinger.SetActiveRecursively(true);
			this.playAnim(this.ojNormalFinger.animation, this.animNameFingerFlick);
			return;
		case TutorialOperationType.DOUBLE_TAP_SCEEN:
			this.countTouch = 0;
			return;
		case TutorialOperationType.TILT:
			this.isLeftTilt = false;
			this.isRightTilt = false;
			break;
		default:
			return;
		}
	}

	public void onLotteryNeedClaim()
	{
		this.judgeAndStartNewTutorial(TutorialType.LOTTERY_CLAIM);
	}

	public void onLotteryNeedOnce()
	{
		this.judgeAndStartNewTutorial(TutorialType.LOTTERY_NEED_NOCE_MORE);
	}

	public void onLotteryShow()
	{
		this.highLightSceenPos = new Vector2(-0.8f, -0.25f);
		this.judgeAndStartNewTutorial(TutorialType.LOTTERY_ENTER);
	}

	public void onLotteryStartRotate()
	{
		if (this.currentTutorialType == TutorialType.LOTTERY_SLIDE_ROTATE)
		{
			this.endCurrentTutoial();
		}
	}

	public void onMainMenuShowAndEnlessHint()
	{
		this.judgeAndStartNewTutorial(TutorialType.PRESS_ENDLESS_MODE_BUTTON);
	}

	public void onRocketViewEnter()
	{
		this.judgeAndStartNewTutorial(TutorialType.ROCKET_BUY);
	}

	public void onSetHandGrenade()
	{
		if (this.currentTutorialType == TutorialType.G_HAND_GRENADE)
		{
			this.endCurrentTutoial();
		}
	}

	public void onSetLandmine()
	{
		if (this.currentTutorialType == TutorialType.G_LANDMIND)
		{
			this.endCurrentTutoial();
		}
	}

	public void onUIModeEnter()
	{
		this.judgeAndStartNewTutorial(TutorialType.ENTER_MODE_SELECT);
	}

	public void onUseOffBullet()
	{
		if (this.canStartNewTutorial(TutorialType.G_RELOAD))
		{
			this.highLightSceenPos = new Vector2(0.4f, 0.1f);
			this.startNewTutroial();
		}
	}

	/// <summary>
	/// Sets isPauseGame, pauses whichever game-state controllers exist and stamps lastRealTime, so
	/// the first paused Update measures from this moment.
	/// </summary>
	private void pauseGame()
	{
		this.isPauseGame = true;
		if (MonoInstance<H_GameStateController>.instance != null)
		{
			MonoInstance<H_GameStateController>.instance.pauseGame();
		}
		if (MonoInstance<GameStateController>.instance != null)
		{
			MonoInstance<GameStateController>.instance.pauseGame();
		}
		this.lastRealTime = Time.realtimeSinceStartup;
	}

	/// <summary>
	/// While paused, the named clip's AnimationState is handed to PlayAnimationWhenPause; otherwise
	/// the clip is played on the Animation directly.
	/// </summary>
	private void playAnim(Animation animationHolder, string name)
	{
		if (this.isPauseGame)
		{
			PlayAnimationWhenPause.instance.playAnimation(animationHolder[name]);
		}
		else
		{
			animationHolder.Play(name);
		}
	}

	/// <summary>
	/// Empties the per-direction near-zombie lists. Nothing else in this class removes entries from
	/// them.
	/// </summary>
	public void reset()
	{
		for (int i = 0; i < this.directionsNearZombies.Length; i++)
		{
			this.directionsNearZombies[i].Clear();
		}
	}

	/// <summary>
	/// Puts the backed-up handlers back on bt, empties the backup, then calls every handler in bt's
	/// list with bt, so the click that ended the tutorial still takes effect. With nothing backed
	/// up it neither restores nor invokes anything.
	/// </summary>
	private void restoreAndInvokeCurrentButtonEvents(GameObject bt)
	{
		if (P_UIUpgrade.instance != null && bt == P_UIUpgrade.instance.uiGetter.btBuy)
		{
			Debug.Log("222222");
		}
		if (bt == null)
		{
			Debug.LogError("bt is null");
			return;
		}
		if (this.btEventListBackup.Count == 0)
		{
			return;
		}
		for (int i = 0; i < this.btEventListBackup.Count; i++)
		{
			UIBase.AddBtnDelegateEvent(bt, this.btEventListBackup[i]);
		}
		this.btEventListBackup.Clear();
		List<UIEventListener.VoidDelegate> eventList = UIBase.GetEventList(bt);
		for (int j = 0; j < eventList.Count; j++)
		{
			eventList[j](bt);
		}
	}

	/// <summary>
	/// Counterpart of pauseGame. It clears isPauseGame first, so later animation calls use normal
	/// playback.
	/// </summary>
	private void resumeGame()
	{
		this.isPauseGame = false;
		if (MonoInstance<H_GameStateController>.instance != null)
		{
			MonoInstance<H_GameStateController>.instance.resumeGame();
		}
		if (MonoInstance<GameStateController>.instance != null)
		{
			MonoInstance<GameStateController>.instance.resumeGame();
		}
	}

	/// <summary>
	/// Every phase change restarts the phase timer.
	/// </summary>
	private void setState(TutorialController.TutorialState s)
	{
		this.tutorialState = s;
		this.timeFlag = 0f;
	}

	/// <summary>
	/// Shows the finger for highlightType. PRESS_BUTTON puts a click finger just right of and below
	/// currentBt, offset by 0.1 and −0.1, and a second finger at currentBt2. DOUBLE_TAP puts the
	/// finger on highLightSceenPos, and any other value moves fingerPosHolder there and shows the
	/// directional finger. With no currentBt, the PRESS_BUTTON finger uses the anchor set by the
	/// hook.
	/// </summary>
	private void startHighlight()
	{
		if (this.currentTutotialData.highlightType != TutorialHighlightType.NULL)
		{
			if (this.currentTutotialData.highlightType == TutorialHighlightType.PRESS_BUTTON)
			{
				if (this.currentBt != null)
				{
					this.highLightSceenPos = this.currentBt.transform.position;
				}
				this.ojNormalFinger.SetActiveRecursively(true);
				this.ojNormalFinger.transform.position = new Vector3(this.highLightSceenPos.x + 0.1f, this.highLightSceenPos.y - 0.1f, this.ojNormalFinger.transform.position.z);
				this.playAnim(this.ojNormalFinger.animation, this.animNameFingerClick);
				if (this.currentBt2 != null)
				{
					this.highLightSceenPos = this.currentBt2.transform.position;
					this.ojNormalFinger2.SetActiveRecursively(true);
					// The second finger reuses the first finger's z.
					this.ojNormalFinger2.transform.position = new Vector3(this.highLightSceenPos.x + 0.1f, this.highLightSceenPos.y - 0.1f, this.ojNormalFinger.transform.position.z);
					this.playAnim(this.ojNormalFinger2.animation, this.animNameFingerClick2);
				}
				if (this.currentBt != null)
				{
					Debug.Log("Currentbtpos=" + this.currentBt.transform.position);
					Debug.Log("Currentlocalpos=" + this.currentBt.transform.localPosition);
				}
				Debug.Log("fingerpos=" + this.ojNormalFinger.transform.position);
				Debug.Log("fingerlocalpos=" + this.ojNormalFinger.transform.localPosition);
				Debug.Log("fingerscale=" + this.ojNormalFinger.transform.localScale);
				return;
			}
			if (this.currentTutotialData.highlightType == TutorialHighlightType.DOUBLE_TAP)
			{
				this.ojNormalFinger.SetActiveRecursively(true);
				this.ojNormalFinger.transform.position = new Vector3(this.highLightSceenPos.x, this.highLightSceenPos.y, this.ojNormalFinger.transform.position.z);
				this.playAnim(this.ojNormalFinger.animation, this.animNameFingerDoubleTap);
				return;
			}
			Debug.Log("jiantouweizhi######");
			int fingerIndex = this.currentTutotialData.highlightType - TutorialHighlightType.FINGER_UP;
			this.fingerPosHolder.position = new Vector3(this.highLightSceenPos.x, this.highLightSceenPos.y, this.fingerPosHolder.position.z);
			Debug.Log("this.fingerPosHolder.localPosition=" + this.fingerPosHolder.localPosition + "this.fingerPosHolder .position=" + this.fingerPosHolder.position);
			Debug.Log("pos=====" + this.highLightSceenPos.x + "   " + this.highLightSceenPos.y);
			this.ojFingerList[fingerIndex].active = true;
			this.playAnim(this.ojFingerList[fingerIndex].animation, this.animFingerPointAnimList[fingerIndex]);
		}
	}

	/// <summary>
	/// Does nothing unless the gate set a type. onInternalTutorialEnter runs before the state
	/// change, so all setup is in place when Update starts timing TUTORIAL_SHOW.
	/// </summary>
	private void startNewTutroial()
	{
		if (this.currentTutorialType != TutorialType.NULL_STAR)
		{
			this.currentTutotialData = TutorialDataGetter.getTutorialData(this.currentTutorialType);
			this.onInternalTutorialEnter();
			this.setState(TutorialController.TutorialState.TUTORIAL_SHOW);
		}
	}

	/// <summary>
	/// While paused, only the named state is stopped, through PlayAnimationWhenPause; otherwise
	/// every clip on the Animation is stopped.
	/// </summary>
	private void stopAnim(Animation animationHolder, string name)
	{
		if (this.isPauseGame)
		{
			PlayAnimationWhenPause.instance.stopAnimation(animationHolder[name]);
		}
		else
		{
			animationHolder.Stop();
		}
	}

	private void unlockBackButton()
	{
		if (MonoInstance<H_GameStateController>.instance != null)
		{
			MonoInstance<H_GameStateController>.instance.isLockBackButton = false;
		}
		if (MonoInstance<GameStateController>.instance != null)
		{
			MonoInstance<GameStateController>.instance.isLockBackButton = false;
		}
		if (MonoInstance<GameMenuController>.instance != null)
		{
			MonoInstance<GameMenuController>.instance.isLockBackButton = false;
		}
		if (MonoInstance<P_GameStateController>.instance != null)
		{
			MonoInstance<P_GameStateController>.instance.isLockBackButton = false;
		}
	}

	/// <summary>
	/// Reverses lockCurrentButtons for the stable UI and currentUI; the button colliders are left
	/// enabled.
	/// </summary>
	private void unlockCurrentButtons()
	{
		MonoInstance<UISwitcher>.instance.extraAcceptStableUIInput();
		if (this.currentUI != null)
		{
			this.currentUI.extraAcceptInput();
		}
	}

	/// <summary>
	/// Advances the active phase each frame. SHOW ends after showTime, HIDE ends after hideTime and
	/// then calls onInternalTutorialEnd, and ING waits for the action named by operationType.
	/// </summary>
	private void Update()
	{
		if (this.tutorialState != TutorialController.TutorialState.NULL)
		{
			float elapsed = Time.deltaTime;
			// When paused, the delta is the real time since the last frame. Example: pauseGame at
			// 10.00 s and an Update at 10.02 s adds 0.02 s, whatever Time.deltaTime is.
			if (this.isPauseGame)
			{
				elapsed = Time.realtimeSinceStartup - this.lastRealTime;
				this.lastRealTime = Time.realtimeSinceStartup;
			}
			if (this.tutorialState == TutorialController.TutorialState.TUTORIAL_SHOW)
			{
				this.timeFlag += elapsed;
				if (this.timeFlag > this.currentTutotialData.showTime)
				{
					this.setState(TutorialController.TutorialState.TUTORIAL_ING);
					if (this.currentTutotialData.operationType == TutorialOperationType.TAP_SCEEN)
					{
						this.txtTouchToContinue.SetActiveRecursively(true);
					}
					// Camera control stops when the hand-grenade tutorial begins waiting, which is
					// after the lerp rotation started on entry.
					if (this.currentTutorialType == TutorialType.G_HAND_GRENADE)
					{
						MonoInstance<CameraController>.instance.enabled = false;
						MonoInstance<CameraController>.instance.isLerpRotate = false;
						return;
					}
				}
			}
			else if (this.tutorialState == TutorialController.TutorialState.TUTORIAL_HIDE)
			{
				this.timeFlag += elapsed;
				if (this.timeFlag > this.currentTutotialData.hideTime)
				{
					this.setState(TutorialController.TutorialState.NULL);
					this.onInternalTutorialEnd();
					return;
				}
			}
			else
			{
				switch (this.currentTutotialData.operationType)
				{
				// Flick time builds up only while a mouse button is held, or on Android while the
				// first touch is moving. This is the only case that breaks out of the switch to
				// the 0.5 s check below.
				case TutorialOperationType.FLICK:
					if (Application.platform != RuntimePlatform.Android)
					{
						if (Input.GetMouseButton(0) || Input.GetMouseButton(1))
						{
							this.timeFlag += elapsed;
						}
					}
					else if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved)
					{
						this.timeFlag += elapsed;
					}
					break;
				// Ends on mouse-button release, or on Android when the first touch ends or is
				// cancelled.
				case TutorialOperationType.TAP_SCEEN:
					if (Application.platform != RuntimePlatform.Android)
					{
						if (Input.GetMouseButtonUp(0))
						{
							this.endCurrentTutoial();
							return;
						}
						return;
					}
					else if (Input.touchCount > 0 && (Input.GetTouch(0).phase == TouchPhase.Canceled || Input.GetTouch(0).phase == TouchPhase.Ended))
					{
						this.endCurrentTutoial();
						return;
					}
					return;
				// Two presses with no more than 0.5 s between them count as a double tap. It ends
				// the tutorial only when the highway collector is full, after firing the gun and
				// stopping the progress flash; otherwise the count resets and the player must
				// double-tap again.
				case TutorialOperationType.DOUBLE_TAP_SCEEN:
					if (Application.platform != RuntimePlatform.Android)
					{
						if (Input.GetMouseButtonDown(0))
						{
							if (Time.realtimeSinceStartup - this.preTouchTime > 0.5f)
							{
								this.countTouch = 0;
							}
							this.preTouchTime = Time.realtimeSinceStartup;
							this.countTouch++;
							if (this.countTouch >= 2)
							{
								this.countTouch = 0;
								if (MonoInstance<H_Collector>.instance.isProgressFull)
								{
									MonoInstance<H_Gun>.instance.startShoot();
									H_UIPlaying.instance.stopFlashProgress();
									this.endCurrentTutoial();
								}
							}
						}
						return;
					}
					if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
					{
						if (Time.realtimeSinceStartup - this.preTouchTime > 0.5f)
						{
							this.countTouch = 0;
						}
						this.preTouchTime = Time.realtimeSinceStartup;
						this.countTouch++;
						if (this.countTouch >= 2)
						{
							this.countTouch = 0;
							if (MonoInstance<H_Collector>.instance.isProgressFull)
							{
								MonoInstance<H_Gun>.instance.startShoot();
								H_UIPlaying.instance.stopFlashProgress();
								this.endCurrentTutoial();
							}
						}
					}
					return;
				case TutorialOperationType.TILT:
				{
					// Needs a tilt past 0.1 in each direction, in either order. On Android,
					// acceleration.x is divided by 0.5 and clamped, so 0.08 becomes 0.16 and
					// counts as a right tilt.
					float tilt = 0f;
					if (Application.platform != RuntimePlatform.Android)
					{
						tilt = Input.GetAxis("Horizontal");
					}
					else
					{
						tilt = Mathf.Clamp(Input.acceleration.x / 0.5f, -1f, 1f);
					}
					if (tilt > 0.1f)
					{
						this.isRightTilt = true;
						if (this.isLeftTilt)
						{
							this.endCurrentTutoial();
							return;
						}
					}
					if (tilt < -0.1f)
					{
						this.isLeftTilt = true;
						if (this.isRightTilt)
						{
							this.endCurrentTutoial();
							return;
						}
					}
					return;
				}
				// Ends by itself 2 seconds into this phase.
				case TutorialOperationType.NOTHING_BUT_WAIT:
					this.timeFlag += elapsed;
					if (this.timeFlag > 2f)
					{
						this.endCurrentTutoial();
						return;
					}
					return;
				default:
					return;
				}
				// Reached only by FLICK: 0.5 s of accumulated flick input ends the tutorial.
				if (this.timeFlag > 0.5f)
				{
					this.endCurrentTutoial();
					return;
				}
			}
		}
	}

	/// <summary>
	/// Projects a world point with the main camera and scales the pixel coordinates by
	/// MyScreen.inverseWidth and inverseHeight. The depth is dropped.
	/// </summary>
	private Vector2 world2sceenPos(Vector3 worldPos)
	{
		Vector2 screenPos = Camera.main.WorldToScreenPoint(worldPos);
		return new Vector2(screenPos.x * MyScreen.inverseWidth, screenPos.y * MyScreen.inverseHeight);
	}

	/// <summary>
	/// Callback type handed to the control-selection panel so that it can end the tutorial.
	/// </summary>
	public delegate void ExternalEndTutorialEvent();

	/// <summary>
	/// NULL is idle, TUTORIAL_SHOW is the intro wait, TUTORIAL_ING waits for the player, and
	/// TUTORIAL_HIDE is the outro wait before cleanup.
	/// </summary>
	public enum TutorialState
	{
		NULL,
		TUTORIAL_SHOW,
		TUTORIAL_ING,
		TUTORIAL_HIDE
	}
}
