/*
 * The end-of-session state. On enter it adds the session's gains to saved data and saves, clears
 * zombies and hides the attack range. It then sends result or failure screen buttons to scene
 * loads or the lottery, and lets a tap skip the victory result animation. It is one shared
 * instance, so enter resets its touch flag each time.
 */
using UnityEngine;

public class GameStateOver : State<GameStateController>{

	private static GameStateOver instance;
	
	private GameStateOver(){}
	
	public override void enter(GameStateController owner){
		
		GameData.money += owner.moneyAdd;
		GameData.handGrenades += owner.handGrenadesAdd;
		GameData.landmines += owner.landminesAdd;
		GameData.healthBags += owner.healthBagsAdd;
		GameData.saveAllData();
		
		hasTouchEnter = false;

		
		MonoInstance<FactoryController>.instance.destroyAllType(ObjectType.ZOMBIE_L1);
		MonoInstance<FactoryController>.instance.destroyAllType(ObjectType.ZOMBIE_L2);
		MonoInstance<FactoryController>.instance.destroyAllType(ObjectType.ZOMBIE_L3);
		
		MonoInstance<ZombieListGetter>.instance.reset();
		
		// The full-screen small view is shown on every third game over, and the counter goes back
		// to 0.
		GameController.gameOverCount++;
		if(GameController.gameOverCount >= 3){
			GameController.gameOverCount = 0;
			Platform.showFullScreenSmall();
		}
		
		MonoInstance<AttackRange>.instance.hide();
	}
	
	public static GameStateOver getInstance(){
		if(instance == null){
			instance = new GameStateOver();
		}
		return instance;
	}
	
	public override bool onBackPress(GameStateController owner){
		return true;
	}
	
	public override void onButtonClick(GameStateController owner, GameObject bt){
		//success
		if(UIGameComplete.instance.uiGetter != null){
			// Retry lowers the career level by one unless this is the final mission. Levels below
			// 2 then reload the current scene, and higher levels go to the carport scene.
			if(bt == UIGameComplete.instance.uiGetter.btRetry){
				if(!GameController.isFinnalMission())
				{
					GameController.setCareerLevel( GameController.getCareerLevel()-1 );
				}
				
				if(GameController.getCareerLevel() < 2)
				{
					MonoInstance<UISwitcher>.instance.loadScene( Application.loadedLevel );
				}
				else
				{
					GameController.loadCarportScene();
				}
			}else if(bt == UIGameComplete.instance.uiGetter.btNext){
				GameController.loadMenuScene();
			}else if(bt == UIGameComplete.instance.uiGetter.btLottery){
				// The free rotation is only started while this mission's free lottery is unused;
				// the lottery UI opens either way.
				if(!GameController.hasCurrentMissionFreeLottery()){
					UILottery.instance.freeRotate();
				}
				MonoInstance<UISwitcher>.instance.changeUI(UILottery.instance);
			}
		}
		
		
		//failed
		if(UIGameFailed.instance.uiGetter != null){
			
			if(bt == UIGameFailed.instance.uiGetter.btExit){
				GameController.loadMenuScene();
			}else if(bt == UIGameFailed.instance.uiGetter.btContinue){
				GameController.loadMenuScene();
			}else if(bt == UIGameFailed.instance.uiGetter.btRestart){
				GameController.loadCarportScene();
				
			}else if(bt == UIGameFailed.instance.uiGetter.Lottery){
				if(!GameController.hasCurrentMissionFreeLottery()){
					UILottery.instance.freeRotate();
				}
				MonoInstance<UISwitcher>.instance.changeUI(UILottery.instance);
			}
		}
	}
	
	public override void onButtonDown(GameStateController owner, GameObject bt){
	}
	
	public override void onButtonUp(GameStateController owner, GameObject bt){
	}
	
	public override void onMessage(GameStateController owner, Telegram telegram){
		
	}
	
	private bool hasTouchEnter = false;

	/// <summary>
	/// While a victory result is still animating, a full press and release skips it: on Android a
	/// touch that began in this state and then ended or was cancelled, elsewhere a mouse down then
	/// up. The skip shows the results at once and does what onResultAnimEnd does for input,
	/// tutorial and unlock hint.
	/// </summary>
	public override void update(GameStateController owner, float deltaTime){
		if(owner.isVictory && !owner.hasResultAnimOver && !MonoInstance<UISwitcher>.instance.isUIChanging){
			bool isTakenOut = false;
			if(Application.platform == RuntimePlatform.Android){
				
				if(Input.touchCount > 0){
					if(Input.GetTouch(0).phase == TouchPhase.Began){
						hasTouchEnter = true;
					}else{
						if(hasTouchEnter){
							if(Input.GetTouch(0).phase == TouchPhase.Canceled 
								|| Input.GetTouch(0).phase == TouchPhase.Ended){
								isTakenOut = true;
							}
						}
					}
				}
			}else{
				if(Input.GetMouseButtonDown(0)){
					hasTouchEnter = true;
				}
				
				if(Input.GetMouseButtonUp(0) && hasTouchEnter){
					isTakenOut = true;
				}
			}
			
			if(isTakenOut){
				UIGameComplete.instance.forceShowResult();
				owner.hasResultAnimOver = true;
				
				
				UIGameComplete.instance.acceptInput();
				
				MonoInstance<TutorialController>.instance.onGameComplete();
				
				UIGameComplete.instance.showUnlockHint(GameController.endGameUnlockHint);
			}
			
		}
	}

}
