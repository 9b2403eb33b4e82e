/*
 * Stateless singleton state for GameStateController that reacts to nothing: every handler is
 * empty, and back press returns true. getInstance creates the single instance on first call, and
 * the private constructor blocks any others.
 */
using UnityEngine;

public class GameStateInit : State<GameStateController>{
	
	private static GameStateInit instance;
	
	private GameStateInit(){}
	
	public override void enter(GameStateController owner){
	}
	
	public static GameStateInit getInstance(){
		if(instance == null){
			instance = new GameStateInit();
		}
		return instance;
	}
	
	public override bool onBackPress(GameStateController owner){
		return true;
	}
	
	public override void onButtonClick(GameStateController owner, GameObject bt){
	}
	
	public override void onButtonDown(GameStateController owner, GameObject bt){
	}
	
	public override void onButtonUp(GameStateController owner, GameObject bt){
	}
	
	public override void onMessage(GameStateController owner, Telegram telegram){
	}
	
	public override void update(GameStateController owner, float deltaTime){
	}

}
