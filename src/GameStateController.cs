/*
 * Runs one gunner session from setup to result. Awake picks the starting view, the allowed look
 * directions and day or night. Start either calls init at once or starts a car-in animation. init
 * puts the state machine in the prepare state and wires up tutorial, tasks, presets and callbacks.
 * While playing, Update passes back presses and frame time to the state machine, credits pickups
 * queued by onBonus once their fly-in time ends, and drives ambient sound and a timed gift bag.
 * onGameOver records the outcome, then after a delay onGameOverImp moves to the over state on
 * victory or the save-me state on failure.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameStateController : MonoInstance<GameStateController> {
	
	public const int HEALTH_BAG_ADD = 200; 
	
	/// <summary>
	/// Set in Awake from the game mode; it decides between endless handling (random day/night per
	/// stage, no tasks) and level data with tasks.
	/// </summary>
	public bool isEndless = false;
	public int endlessStage = 0;
	public int killed = 0;
	/// <summary>
	/// Per-session gains, shown on screen on top of the saved GameData totals. They are only added
	/// to GameData when the over state is entered, and reset clears them.
	/// </summary>
	public int moneyAdd = 0;
	public int healthBagsAdd = 0;
	public int handGrenadesAdd = 0;
	public int landminesAdd = 0;
	/// <summary>
	/// When isClampCameraAngle is set, holds canLookDirectionCount consecutive directions, filled
	/// in Awake; otherwise it stays unassigned.
	/// </summary>
	public UIBase[] uiList;
	public StateMachine<GameStateController> stateMachine;
	
	public bool isClampCameraAngle = false;
	public bool isTwoDirecontStartLookLeft = true;
	
	public CarDirection startLookDirection;
	public CarDirection[] canLookDirections;
	public int canLookDirectionCount;
	
	public bool isPauseCreateZombie = false;
	public bool isPauseGame = false;
	public bool isLockBackButton = false;
	
	public CameraController cameraCtrl;
	
	public int totalShootCount = 0;
	public int shootHitCount = 0;
	
	public  ShockWaveEmitter shockWaveEmitter;
	
	public bool isShowItemStore = false;
	public ZombieLevelData levelData;
	public bool hasResultAnimOver = false;
	public bool isVictory;
	
	public int saveMeCount = 0;
	
	public GUITexture imgEndlessBlack;
	public AnimationCurve curveExplodeDamage;
	
	public bool isNightMode;
	public Camera bonuscamera;
	
	private MyButton.ButtonEvent onBtDown;
	private MyButton.ButtonEvent onBtClick;
	private MyButton.ButtonEvent onBtUp;
	
	/// <summary>
	/// Four parallel lists where the same index describes one pending pickup. They must grow and
	/// shrink together, so entries are only added through addButtonGetSth and removed together in
	/// Update.
	/// </summary>
	private List<float> remainTimeList = new List<float>();
	private List<int> bonusAddCountList = new List<int>();
	private List<GameObject> btList = new List<GameObject>();
	private List<BonusType> bonusTypeList = new List<BonusType>();
	
	/// <summary>
	/// Queues a pickup so that Update credits it once its fly-in time has run out, rather than the
	/// moment it is rolled.
	/// </summary>
	private void addButtonGetSth(BonusType type, int count, GameObject bt, float time){
		bonusTypeList.Add(type);
		bonusAddCountList.Add(count);
		btList.Add(bt);
		remainTimeList.Add(time);
	}
	
	
	/// <summary>
	/// Set when the session ends and cleared by continueGame, reset and startGame; while set,
	/// ambient sound and the gift bag timer stop.
	/// </summary>
	public bool hasOver = false;
	
	
	
	
	/// <summary>
	/// Works out the view setup before the camera is rotated; its end steps assume cameraCtrl is
	/// assigned in the scene.
	/// </summary>
	void Awake(){
		base.Awake();
		
		if(GameController.gameMode == GameMode.ENDLESS_G){
			isEndless = true;
		}
		
		if(GameController.isParseData && isEndless){
			DataParser.parseEndless_Gunner();
		}
		
		
		
		
		
		// Int Random.Range excludes its upper bound, so this picks one of the four directions 0 to
		// 3.
		startLookDirection = (CarDirection)Random.Range(0,4);
		
		
		if (GameController.isAddTutorial && !GameData.tutorialCompleteList[(int)TutorialType.G_WELCOM])
		{
			startLookDirection = CarDirection.BACK;
		}

		// Endless games can always look all four ways; level games take the count from the level
		// data.
		canLookDirectionCount = 4;
		if(!isEndless){
			levelData = ZombieData.getLevelData(GameController.getGunnerLevelIndex());
			canLookDirectionCount = levelData.canLookDirectionCount;
			isNightMode = GameController.missionNightModeList[GameController.getCareerLevel()];
		}else{
			// Endless day or night comes from this list: stage 0 uses entry 0 here, and later
			// stages are picked in delayClearPreset.
			endlessNightModeFlagList = MathHelper.getRandomNoRepeatNums(3);
			if(endlessNightModeFlagList[0] == 2){
				isNightMode = true;
			}else{
				isNightMode = false;
			}
		}
		
		
		// Only defence games with three or fewer directions clamp the camera; with four, every
		// direction is free.
		if(GameController.gameMode == GameMode.DEFENCE_G && 
			canLookDirectionCount <= 3)
		{
			isClampCameraAngle = true;
		}
		if(isClampCameraAngle){
			canLookDirections = new CarDirection[canLookDirectionCount];
			int curIndex = 0;
			// curIndex is the first allowed direction, and +4 keeps it non-negative before the
			// modulo. Example: start 0 with three directions gives curIndex 3 and directions 3, 0,
			// 1.
			if(canLookDirectionCount == 1){
				curIndex = (int)startLookDirection;
			}else if(canLookDirectionCount == 2){
				// With two directions the pair is either start and start+1, or start-1 and start,
				// chosen by a coin flip.
				isTwoDirecontStartLookLeft = (Random.Range(0, 2) == 0);
				curIndex = (!isTwoDirecontStartLookLeft)? (int)startLookDirection-1+4 : (int)startLookDirection;
			}else if(canLookDirectionCount == 3){
				curIndex = (int)startLookDirection - 1+4;
			}
			
			// The modulo wraps past the last direction, so start 3 with the pair start, start+1
			// gives 3 and 0.
			for(int i=0; i<canLookDirections.Length; ++i){
				canLookDirections[i] = (CarDirection)( (curIndex+i)%4 );
			}
		}
		
		
		cameraCtrl.setStartRotation(startLookDirection, canLookDirectionCount);
		
		
		GameData.hasFirstEnterGame = true;
		
		hasOver = false;
		stateMachine = new StateMachine<GameStateController>(this);
		
		
		if(isEndless){
			Platform.flurryEvent_onEnterGunnerEndless();
		}else{
			Platform.flurryEvent_onEnterGunner(GameController.getCareerLevel());
		}
		
		lastAtmTime = 0;
	}

	private float lastAtmTime = 0;
	/// <summary>
	/// Called every frame, but it only plays once more than 20 seconds have passed: one of two
	/// ambient sounds at even odds, plus a one-in-five chance of the help sound.
	/// </summary>
	void PlayAtmSound()
	{
		if (hasOver)
			return;
		if (Time.time - lastAtmTime > 20)
		{
			lastAtmTime = Time.time;
			int typeId = UnityEngine.Random.Range(0,2);
			if (typeId == 0)
			{
				MonoInstance<AudioController>.instance.play(AudioType.ZOMBIE_ATM_1);
			}
			else
			{
				MonoInstance<AudioController>.instance.play(AudioType.ZOMBIE_ATM_2);
			}
			
			//add sound ZOMBIE_HELP
			int randomNum = UnityEngine.Random.Range (0 , 5);
			if (randomNum == 0)
			{
				MonoInstance<AudioController>.instance.play(AudioType.ZOMBIE_HELP);
			}
		}
		
	}
	
	/// <summary>
	/// Resumes play after a save-me: it resets the car, returns to the playing state and UI, emits
	/// a shock wave and re-enables the camera.
	/// </summary>
	public void continueGame(){
		MonoInstance<Car>.instance.reset();
		
		stateMachine.changeState(GameStatePlaying.getInstance());
		MonoInstance<UISwitcher>.instance.changeUI(UIPlaying.instance);
		
		shockWaveEmitter.forceEmit();
		
		UIPlaying.instance.hideScreenBlood();
		MonoInstance<CameraController>.instance.enabled = true;
		
		hasOver = false;
		
		
		MonoInstance<WeaponController>.instance.addAmmo( 1000 );
		
		// If the level's end condition has already been reached, the session is closed as a
		// victory one second later through delaySetGameOver.
		if(!isEndless && MonoInstance<ZombieLevel>.instance.checkIsOver()){
			hasOver = true;
			Invoke("delaySetGameOver", 1.0f);
		}
	}
	
	/// <summary>
	/// Runs one second after startNewStage. It rebuilds the presets for the new stage and, in
	/// endless games, sets day or night for it.
	/// </summary>
	private void delayClearPreset(){
		MonoInstance<PresetObjectController>.instance.clearAll();
		MonoInstance<PresetObjectController>.instance.createPresets(null);
		MonoInstance<InfoHintController>.instance.showStageStart();
		
		// The stage index wraps over the list. Example: with a three-entry list, stage 4 reads
		// entry 1, and only an entry equal to 2 gives night.
		if(endlessNightModeFlagList != null && endlessNightModeFlagList.Length > 0){
			if(endlessNightModeFlagList[endlessStage%endlessNightModeFlagList.Length] == 2){
				MonoInstance<NightMode>.instance.setNightState(NightMode.State.NIGHT);
				isNightMode = true;
			}else{
				MonoInstance<NightMode>.instance.setNightState(NightMode.State.DAY);
				isNightMode = false;
			}
		}
		
		
	}
	
	void delaySetGameOver(){
		onGameOver(true);
	}
	
	/// <summary>
	/// Returns 0 when nothing was fired, so no division by zero. Example: 3 hits out of 4 shots
	/// gives 0.75.
	/// </summary>
	public float getHitRate(){
		if(totalShootCount == 0){
			return 0;
		}else{
			return (float)shootHitCount/totalShootCount;
		}
	}
	
	public int getSaveMePrice(){
		return GameController.getSaveMePrice(saveMeCount);
	}
	
	
	
	
	
	/// <summary>
	/// Prepares the session. isCarInAnim makes it switch UI with changeUI instead of initUI. It
	/// also subscribes onZombieDie and onBuyMoney; OnDestroy removes the onBuyMoney hook.
	/// </summary>
	public void init(){
		stateMachine.initState(GameStatePrepare.getInstance());
		
		if(!isCarInAnim){
			MonoInstance<UISwitcher>.instance.initUI(UIPrepare.instance);
		}else{
			MonoInstance<UISwitcher>.instance.changeUI(UIPrepare.instance);
		}
		
		EventManager.registerZombieDieEvent(new EventManager.ZombieEvent(onZombieDie));
		
		UIPlaying.instance.updateKilled(killed);
		
		// In night mode, non-defence games always get NIGHT with tasks hidden. Defence games
		// always take the NIGHT_DARK path with night vision and the tutorial hook, which also
		// marks that the task view must not be re-enabled below.
		bool hasDoneTutorialNightModeEnter = false;
		if(MonoInstance<NightMode>.instance != null){
			if(isNightMode){
				if((!GameController.isAddTutorial || MonoInstance<TutorialController>.instance.isTutorialCompleted(TutorialType.OPEN_NIGHT_VISION))
						&& GameController.gameMode != GameMode.DEFENCE_G)
				{
					
					MonoInstance<NightMode>.instance.setNightState(NightMode.State.NIGHT);
					UIPrepare.instance.enableTasksView(false);
				}else{
					if(GameController.gameMode != GameMode.DEFENCE_G){
						MonoInstance<NightMode>.instance.setNightState(NightMode.State.NIGHT);
						UIPrepare.instance.enableTasksView(false);
					}else{
						UIPrepare.instance.enableNightVision(true);
						UIPrepare.instance.enableTasksView(false);
						MonoInstance<NightMode>.instance.setNightState(NightMode.State.NIGHT_DARK);
						MonoInstance<TutorialController>.instance.onGunnerNightModeEnter();
						
						hasDoneTutorialNightModeEnter = true;
					}
					
				}
			}else{
				
				
				MonoInstance<NightMode>.instance.setNightState(NightMode.State.DAY);
			}
		}
		
		MonoInstance<TutorialController>.instance.onGunnerEnter();
		
		
		GameController.onBuyMoney = new GameController.OnBuyMoney(onBuyMoney);
		UIPlaying.instance.refreshHandGrenadeNum(GameData.handGrenades);
		UIPlaying.instance.refreshLandmineNum(GameData.landmines);
		UIPlaying.instance.refreshHealthBagNum(GameData.healthBags);
		
		MonoInstance<CameraController>.instance.setSensitivity(GameData.getNormalizeGunnerSensitivity());
		
		if(!isEndless){
			MonoInstance<TaskSystem>.instance.init(levelData.levelTaskIndexList, levelData.levelTaskConditionList);
			
			// Unless the defence night path ran, the task view is shown only when tutorials are
			// off or the welcome tutorial is done, which can show it again after the night branch
			// hid it.
			if(!hasDoneTutorialNightModeEnter){
				if(!GameController.isAddTutorial || MonoInstance<TutorialController>.instance.isTutorialCompleted(TutorialType.G_WELCOM))
				{
					UIPrepare.instance.enableTasksView(true);
				}else{
					UIPrepare.instance.enableTasksView(false);
				}
			}
			
			UIPrepare.instance.refreshTasks(MonoInstance<TaskSystem>.instance.getCurrentTaskLongNames(), 
													MonoInstance<TaskSystem>.instance.getCurrentTaskConditons());
		}else{
			UIPrepare.instance.enableTasksView(false);
		}
		
		
		// Endless games pass null for the preset counts; level games use the counts from their
		// level data.
		if(isEndless){
			MonoInstance<PresetObjectController>.instance.createPresets(null);
		}else{
			MonoInstance<PresetObjectController>.instance.createPresets(levelData.presetCountList);
		}
		
		
		if(!GameController.isRocketUnLock())
		{
			UIPlaying.instance.lockRocketButton(true);
		}
		
		if (!GameController.isHandLandItemUnlocked())
		{
			UIPlaying.instance.hideItemPack(true);
		}
		
		UIGameComplete.instance.onResultAnimStart = onResultAnimStart;
		UIGameComplete.instance.onResultAnimEnd = onResultAnimEnd;
	}
	
	
	
	
	/// <summary>
	/// Unity calls this both when focus is gained and when it is lost. Either way the current state
	/// handles it as a home press, as long as that option is on and back input is not locked.
	/// </summary>
	void OnApplicationFocus(bool focus){
		
		
		
		if(GameController.isHomePressPauseGame 
				&& stateMachine != null && !isLockBackButton)
		{
			stateMachine.handleHomePress();
		}
	}
	
	/// <summary>
	/// Reads the payment result from a JSON string; result "0" grants the save-me reward through
	/// YijieOnsuccesspay.
	/// </summary>
	void payResult(string result)
	{
		SFJSONObject resultJson = new SFJSONObject(result);
		string resultStr = (string)resultJson.get("result");
		string customParams = (string)resultJson.get("customParams");
		if (resultStr == "0")
		{
			//得到道具
			YijieOnsuccesspay();
		}
		else if (resultStr == "1")
		{
			
		}
		else if (resultStr == "2")
		{
			
		}
	}

	private void OnEnable (){
	}

	private void OnDisable (){
	}
	
	private void Onsuccesspay (string _Id){
		
	}
	
	/// <summary>
	/// Continues the game, adds items through GameController.AddItems, then saves all data.
	/// </summary>
	private void YijieOnsuccesspay(){
		MonoInstance<GameStateController>.instance.continueGame();
		GameController.AddItems(10,10,10);
		GameData.saveAllData();
	}

	/// <summary>
	/// Rolls the five bonus types for a kill position and spawns a hint for each one that hits.
	/// bonusProbabilityList and bonusCountRangeList must each have at least five entries, indexed
	/// by BonusType.
	/// </summary>
	public void onBonus(Vector3 worldPos, float[] bonusProbabilityList, Vector2[] bonusCountRangeList){
		// Maps the world position to the screen and then into the bonus camera's space at depth
		// 1.2, so the hint appears over the spot where it was rolled.
		worldPos = Camera.main.WorldToScreenPoint(worldPos);
		worldPos.z = 1.2f;
		worldPos = bonuscamera.ScreenToWorldPoint(worldPos);
		
		for(int i=0; i<5; ++i){
			if(MathHelper.isProbabilityTrue(bonusProbabilityList[i])){
				UIBonusHint bonusHint = MonoInstance<FactoryController>.instance.create(
								ObjectType.UI_BONUS_HINT, worldPos).GetComponent<UIBonusHint>();
				
				if(bonusHint != null){
					
					Vector2 countRange = bonusCountRangeList[i];
					// Rolls a count in the range and raises 0 or less to 1, so every hit gives at
					// least one.
					int count = Mathf.RoundToInt(Random.Range(countRange.x, countRange.y));
					if(count <= 0)
						count = 1;
					
					// In defence games the count is divided by completions plus one, rounded up.
					// Example: count 7 after 2 completions divides by 3, giving 2 with remainder
					// 1, so 3.
					if(GameController.gameMode == GameMode.DEFENCE_G)
					{
						int missionCompleTimes = GameController.missioncompletetimes[GameController.getCareerLevel()];
						missionCompleTimes++;
						int quotient = count / missionCompleTimes;
						int remainder = count % missionCompleTimes;
						if (remainder > 0)
							count = quotient + 1;
						else
							count = quotient;
					}
					
					bonusHint.setAddCount(count);
					bonusHint.setBonusType((BonusType)i);
					
					
					float time = 1.0f;
					
					switch((BonusType)i){
					// Money only adds to moneyAdd and is not queued; the other types fly to their
					// button and are credited when the animation time runs out.
					case BonusType.MONEY:
						moneyAdd += count;
						bonusHint.playAnim();
						break;
					case BonusType.HEALTH_BAG:
						time = bonusHint.playAnim(UIPlaying.instance.uiGetter.btHealthBag.transform.position);
						addButtonGetSth((BonusType)i, count, UIPlaying.instance.uiGetter.btHealthBag, time);
						break;
					case BonusType.HAND_GRENADE:
						time = bonusHint.playAnim(UIPlaying.instance.uiGetter.btHandGrenade.transform.position);
						addButtonGetSth((BonusType)i, count, UIPlaying.instance.uiGetter.btHandGrenade, time);
						break;
					case BonusType.LAND_MINE:
						time = bonusHint.playAnim(UIPlaying.instance.uiGetter.btLandmine.transform.position);
						addButtonGetSth((BonusType)i, count, UIPlaying.instance.uiGetter.btLandmine, time);
						break;
					case BonusType.AMMO:
						// Ammo rescales its range by the weapon amount. Example: range 2 to 4 with
						// amount 10 rolls between 20 and 40, again at least 1.
						int amount = MonoInstance<WeaponController>.instance.getGreatWeaponPropertyAmounts();
						count = Mathf.RoundToInt(Random.Range(countRange.x*amount, countRange.y*amount));
						if(count <= 0)
							count = 1;
						bonusHint.setAddCount(count);
						time = bonusHint.playAnim(UIPlaying.instance.uiGetter.btRocket.transform.position);
						addButtonGetSth((BonusType)i, count, UIPlaying.instance.uiGetter.btRocket, time);
						
						
						
						break;					
					}
				}
				
			}
			
		}
		
	}
	
	public void UIbuttonClick(GameObject bt){
		stateMachine.handleButtonClick(bt);
	}
	
	public void onButtonDown(GameObject bt, bool ispressed){
		if (ispressed)
		{
			stateMachine.handleButtonDown(bt);
		}else{
			stateMachine.handleButtonUp(bt);
		}
	}
	
	
	
	/// <summary>
	/// Credits one queued pickup. Items add to the session counters, and the HUD shows the saved
	/// total plus the gain. Ammo goes straight to the weapon.
	/// </summary>
	private void onButtonGetSth(BonusType type, int count, GameObject bt){
		switch(type){
		case BonusType.HEALTH_BAG:
			healthBagsAdd += count;
			UIPlaying.instance.refreshHealthBagNum(GameData.healthBags + healthBagsAdd);
			
			break;
		case BonusType.HAND_GRENADE:
			handGrenadesAdd += count;
			UIPlaying.instance.refreshHandGrenadeNum(GameData.handGrenades + handGrenadesAdd);
			break;
		case BonusType.LAND_MINE:
			landminesAdd += count;
			UIPlaying.instance.refreshLandmineNum(GameData.landmines + landminesAdd);
			break;
		case BonusType.AMMO:
			MonoInstance<WeaponController>.instance.addAmmo(count);
			break;
		}
		
		// A null button still gets credited, just without the button animation and sound.
		if(bt != null){
			bt.animation.Play("button_get_sth");
			
			MonoInstance<AudioController>.instance.play(AudioType.GET_ITEM);
		}
		
	}
	
	void onButtonUp(GameObject bt){
		stateMachine.handleButtonUp(bt);
	}

	//金钱获取后调用的方法
	public void onBuyMoney(int _money){
		// Registered in init as GameController.onBuyMoney. The purchase is added to saved money at
		// once and saved, unlike moneyAdd, which waits for the over state.
		GameData.money += _money;
		GameData.saveAllData ();
		
		UIStore.instance.refreshMoney(GameData.money);
		UIItemStoreDialog.instance.refreshMoney(GameData.money);
		MonoInstance<AudioController>.instance.play(AudioType.GET_MONEY);
	}
	
	/// <summary>
	/// Clears the static purchase hook so that it no longer points at this destroyed controller.
	/// </summary>
	void OnDestroy(){
		base.OnDestroy();
		GameController.onBuyMoney = null;
	}
	
	/// <summary>
	/// Marks the session over, plays failure or success effects, and schedules onGameOverImp: 3
	/// seconds after a victory, 1 second after a failure.
	/// </summary>
	public void onGameOver(bool isVictory){
		hasOver = true;
		this.isVictory = isVictory;
		
		
		if(!isVictory){
			MonoInstance<CameraController>.instance.carDieShake();
			
			UIPlaying.instance.showScreenBlood();
			foreach(UIWidgets w in UIPlaying.instance.allWidgets){
				w.onHide();
			}
			UIPlaying.instance.hideImp();
			
			MonoInstance<AudioController>.instance.play(AudioType.MISSION_FAIL);
		}else{
			MonoInstance<AudioController>.instance.play(AudioType.MISSION_SUC);
			
			string completeStr = GameTextDes.Instance.text_mission_complete;
			
			string bonusStr = GameTextDes.Instance.text_bonus;
			string completeBonus = completeStr + " " + bonusStr + "\n";
			

			// The completion count goes up before the bonus is divided by it, so the first win
			// shows the full bonus and the second shows half. Example: a bonus of 300 shows +300,
			// then +150.
			GameController.missioncompletetimes[GameController.getCareerLevel()]++;
			MonoInstance<InfoHintController>.instance.showTxt(
					completeBonus + "+" + GameController.missionBonusList[GameController.getCareerLevel()]/GameController.missioncompletetimes[GameController.getCareerLevel()],
					2.5f);
		}
		
		if(isVictory){
			Invoke("onGameOverImp", 3.0f);
		}else{
			Invoke("onGameOverImp", 1.0f);
		}
		
		MonoInstance<CameraController>.instance.enabled = false;
	}
	
	/// <summary>
	/// For a level victory, it adds the mission bonus, divided as in onGameOver, to moneyAdd, works
	/// out stars and fills the result screen. Failure opens the save-me dialog, whose clicks go
	/// back through UIbuttonClick to the state machine.
	/// </summary>
	private void onGameOverImp(){
		
		if(isVictory && !isEndless){
			Platform.flurryEvent_onExitGunner(GameController.getCareerLevel(), true);
			
			UIGameComplete.instance.currentMission = GameController.getCareerLevel();
			
			moneyAdd += GameController.missionBonusList[GameController.getCareerLevel()]/GameController.missioncompletetimes[GameController.getCareerLevel()];
			
			MonoInstance<TaskSystem>.instance.onEndGame();
			
		
			// One star for finishing plus one per completed task. Three stars give one extra
			// lottery spin, but only while this mission's free lottery is still unused.
			int starCount = 1 + MonoInstance<TaskSystem>.instance.getCurrentCompleteCount();
			if(starCount == 3 && !GameController.hasCurrentMissionFreeLottery()){
				GameData.remainRotateTableCount++;
				GameController.useCurrentMissionFreeLottery();
				
				UIGameComplete.instance.willShowFreeLottery = true;
			}
			
			GameController.completeCurrentMission(starCount);
			
			UIGameComplete.instance.setStarCount(starCount);
			UIGameComplete.instance.refreshTasks(MonoInstance<TaskSystem>.instance.getCurrentTaskShortNames(),
										MonoInstance<TaskSystem>.instance.getCurrentTaskProgressStrs(),
										MonoInstance<TaskSystem>.instance.getCurrentTaskCompleteFlags());
			
			UIGameComplete.instance.isShowDistance = false;
			UIGameComplete.instance.refreshResultStat(0, killed, moneyAdd, healthBagsAdd, handGrenadesAdd, landminesAdd);
			
		}
		
		if(isVictory){
			UIGameComplete.instance.hasShowAnim = false;
			
			stateMachine.changeState(GameStateOver.getInstance());
			MonoInstance<UISwitcher>.instance.changeUI(UIGameComplete.instance);
			
			if(GameData.unlockedMission > 1)
			{
				StartCoroutine(showBag());
			}
			
		}else{
			stateMachine.changeState(GameStateSaveMe.getInstance());
			UISureDialog.instance.isAddToUIStack = true;
			UISureDialog.instance.uiGetter.transform.GetComponent<TweenScale>().to = new Vector3(1f,1f,1f);
			UISureDialogGetter.SetFuHuoType();
			UISureDialog.instance.showSureDialog1(GameTextDes.Instance.text_savemebag, new UIEventListener.VoidDelegate(UIbuttonClick), false, true, true);
		}
	}
	
	/// <summary>
	/// Shows the prop bag on the result screen 3.5 seconds after a victory, reading the gold bag
	/// flag from PlayerPrefs, where a missing key counts as 0.
	/// </summary>
	public System.Collections.IEnumerator showBag()
	{
		yield return new WaitForSeconds(3.5f);
		
		UIGameComplete.iscrazybag = PlayerPrefs.GetInt("GoldBag",0) == 1;
		UIGameComplete.instance.Propbag.SetActive(true);
	}
	
	
	
	/// <summary>
	/// Called by the result screen when its animation finishes. It allows input again, then shows
	/// at most one pending offer or rate dialog (the offer first) and clears that flag so it shows
	/// once.
	/// </summary>
	void onResultAnimEnd(){
		
		if(GameController.isLog){
			Debug.Log("onResultAnimEnd");
		}
		
		UIGameComplete.instance.extraAcceptInput();
		hasResultAnimOver = true;
		
		if(GameController.willAutoShowLimitedTimeOffer){
			MonoInstance<UISwitcher>.instance.changeUI(UILimitedTimeOfferDialog.instance);
			GameController.willAutoShowLimitedTimeOffer = false;
		}else if(GameController.willAutoShowRateDialog){
			GameController.willAutoShowRateDialog = false;
			MonoInstance<UISwitcher>.instance.changeUI(UIRateDialog.instance);
		}
		
		
		MonoInstance<TutorialController>.instance.onGameComplete();
		
		UIGameComplete.instance.showUnlockHint(GameController.endGameUnlockHint);
	}
	
	/// <summary>
	/// Blocks extra input on the result screen while the animation runs. GameStateOver.update reads
	/// hasResultAnimOver to allow a tap to skip.
	/// </summary>
	void onResultAnimStart(){
		if(GameController.isLog){
			Debug.Log("onResultAnimStart");
		}
		hasResultAnimOver = false;
		UIGameComplete.instance.extraIgnoreInput();
	}
	
	public void onShoot(bool isHit){
		totalShootCount++;
		if(isHit){
			shootHitCount++;
		}
	}
	
	/// <summary>
	/// Zombies that blow themselves up do not count as kills.
	/// </summary>
	void onZombieDie(Zombie zombie){
		if(!zombie.isSelfExplode){
			killed++;
			UIPlaying.instance.updateKilled(killed);
		}
	}
	
	
	/// <summary>
	/// A time scale of zero freezes Time.deltaTime-driven updates, including the pickup timers and
	/// the gift bag timer.
	/// </summary>
	public void pauseGame(){
		Time.timeScale = 0;
		isPauseGame = true;
	}
	
	/// <summary>
	/// Returns the session to its starting state for a replay: subsystems, camera rotation, kills,
	/// gains, save-me count and endless stage. Shot counters are cleared in startGame instead.
	/// </summary>
	public void reset(){
		MonoInstance<ZombieLevel>.instance.reset();
		MonoInstance<FactoryController>.instance.reset();
		
		MonoInstance<ZombieListGetter>.instance.reset();
		MonoInstance<Warning>.instance.reset();
		
		killed = 0;
		UIPlaying.instance.updateKilled(killed);
		MonoInstance<Car>.instance.reset();
		
		MonoInstance<CameraController>.instance.setStartRotation(startLookDirection, canLookDirectionCount);
		
		MonoInstance<PresetObjectController>.instance.reset();
		MonoInstance<Aim>.instance.reset();
		
		moneyAdd = 0;
		healthBagsAdd = 0;
		handGrenadesAdd = 0;
		landminesAdd = 0;
		
		saveMeCount = 0;
		endlessStage = 0;
		
		hasOver = false;
	}
	
	public void resumeGame(){
		Time.timeScale = 1.0f;
		isPauseGame = false;
	}
	
	bool isCarInAnim = false;

	private int[] endlessNightModeFlagList;
	
	/// <summary>
	/// Without a car-in controller, or in night mode, init runs at once with the door switch
	/// animation. Otherwise the car-in animation starts and isCarInAnim makes the later init use
	/// changeUI.
	/// </summary>
	void Start(){
		GameController.isHmode = false;
		isCarInAnim = false;
		
		MonoInstance<AudioController>.instance.play(AudioType.GUNNER);
		if(MonoInstance<CarInController>.instance == null)
		{
			UIPrepare.instance.defaultSwitchType = CommonUISwitchAnimType.UP_DOWN_DOOR;
			init();
		}
		else if(isNightMode)
		{
			//process night mode
			MonoInstance<CarInController>.instance.destroy();
			UIPrepare.instance.defaultSwitchType = CommonUISwitchAnimType.UP_DOWN_DOOR;
			init();
		}
		else 
		{
			isCarInAnim = true;
			MonoInstance<CarInController>.instance.startCarIn();
			
			MonoInstance<UISwitcher>.instance.initUI(UICarIn.instance);
		}
	}
	
	/// <summary>
	/// Moves from prepare to playing: tasks and the zombie level start, and the hit-rate counters
	/// and the store flag are cleared.
	/// </summary>
	public void startGame(){
		//state
		MonoInstance<TaskSystem>.instance.onStartGame();
		stateMachine.changeState(GameStatePlaying.getInstance());
		MonoInstance<UISwitcher>.instance.changeUI(UIPlaying.instance);
		
		//zombie level
		MonoInstance<ZombieLevel>.instance.startLevel();
		MonoInstance<TutorialController>.instance.onGunnerStart();
		
		totalShootCount = 0;
		shootHitCount = 0;

		isShowItemStore = false;
		
		UIPlaying.instance.hideScreenBlood();
		
		hasOver = false;
		
		
		Debug.LogWarning("start game");
	}
	
	/// <summary>
	/// The preset rebuild and endless day/night change run one second later in delayClearPreset.
	/// </summary>
	public void startNewStage(){
		Invoke("delayClearPreset", 1.0f);
		
		
		
	}
	
	/// <summary>
	/// Escape first closes a showing full-screen small view. On that frame the back handling, state
	/// update and pickup timers are skipped.
	/// </summary>
	void Update(){
		
		if (Input.GetKeyDown(KeyCode.Escape) && Platform.isFullScreenSmallShowing()) {
			Platform.hideFullScreenSmall();
		} else {

			// Back goes to the previous UI only when no pause screen is shown, no UI change is
			// running, input is not locked and the current state accepts the back press.
			if (!GameData.isPauseShow 
					&& Input.GetKeyDown(KeyCode.Escape) 
					&& !MonoInstance<UISwitcher>.instance.isUIChanging
					&& !isLockBackButton
					&& stateMachine.handleBackPress())
			{
				MonoInstance<UISwitcher>.instance.backToLastUI();
			}
			
			stateMachine.update(Time.deltaTime);
			
			// Every pending pickup counts down, but they are handed out only from the front of the
			// queue. An expired entry behind one still counting waits until the head expires.
			for(int i=0; i<remainTimeList.Count; ++i){
				remainTimeList[i] -= Time.deltaTime;
			}
			
			// i stays 0 while expired heads are removed, because removing index 0 moves the next
			// entry to the front. The loop stops at the first entry still counting.
			for(int i=0; i<remainTimeList.Count;){
				if(remainTimeList[i] < 0){
					onButtonGetSth(bonusTypeList[0], bonusAddCountList[0],btList[0]);
					
					remainTimeList.RemoveAt(0);
					btList.RemoveAt(0);
					bonusTypeList.RemoveAt(0);
					bonusAddCountList.RemoveAt(0);
				}else{
					break;
				}
			}
		}
		PlayAtmSound();
		

		// The gift bag timer only runs while the session is not over, the flag is on, and more
		// than one mission is unlocked.
		if (GameData.BInterface && !hasOver && GameData.unlockedMission > 1)
		{
			UpdatePropBag();
		}
	}
	
	float gametime = 0;
	/// <summary>
	/// Adds scaled frame time, so it does not advance while paused. After 60 seconds it shows the
	/// gift bag, pauses the game and restarts the count.
	/// </summary>
	void UpdatePropBag()
	{
		gametime += Time.deltaTime;
		if (gametime > 60)
		{
			GameData.isResume = true;
			
			UIPlaying.instance.uiGetter.goldbagOBJ.SetActive(true);
			GiftBagPage giftbag = UIPlaying.instance.uiGetter.goldbagOBJ.transform.GetComponent<GiftBagPage>();
			giftbag.UpdateState();
			
			MonoInstance<GameStateController>.instance.pauseGame();
			gametime = 0;
		}
	}
}
