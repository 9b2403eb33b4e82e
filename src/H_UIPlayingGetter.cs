/*
 * Holds scene references to the HUD's buttons, labels, sprites and animated objects for
 * H_UIPlaying to read and write. On Awake it registers click handlers: pause, fire, health and
 * speed-up go to the game state controller's UIbuttonClick, left and right go to its onButtonDown,
 * and the buy and cancel buttons go to H_UIPlaying's speedup_event. OnDestroy removes the same
 * handlers.
 */
using UnityEngine;


public class H_UIPlayingGetter : MonoBehaviour
{
	public GameObject btPause;
	public GameObject btLeft;
	public GameObject btRight;
	public GameObject btSpeedUp;
	public GameObject btHealthAdd;

	
	public UILabel txtKilled;
	public UILabel txtDistanceProgress;
	public UILabel txtDistance;
	public UILabel txtHealthBagNum;
	public UILabel txtSpeedUpAmounts;
	
	public UISprite imgCollectProgress;
	public UISprite imgHealthProgress;
	
	public GameObject ojControl;
	public GameObject ojCareerProgress;
	
	public Transform transTaskHint;
	public UILabel txtTaskHint;
	
	public Animation animFireHolder;
	public GameObject btFire;
	
	public GameObject ojDistanceHint;
	public UILabel txtDistanceHint;
	
	public GameObject ojNewRecord;
	public UISprite imgKilledBlood;
	
	public GameObject PropBag;

	public GameObject speedup_OBJ;
	public GameObject btn_buy;
	public GameObject btn_cancel;
	public GameObject btn_cancel2;
	public UILabel HitSpeed;
	public Animation Ani;
	
	public GameObject goldbagOBJ;
	
	void Awake()
	{
		// Needs MonoInstance<H_GameStateController>.instance and H_UIPlaying.instance to exist
		// already; the prefab is created by H_UIPlaying, after its Awake has set the instance.
		UIBase.AddBtnDelegateEvent(btFire,MonoInstance<H_GameStateController>.instance.UIbuttonClick);
		UIBase.AddBtnDelegateEvent(btHealthAdd,MonoInstance<H_GameStateController>.instance.UIbuttonClick);
		UIBase.AddBtnDelegateEvent(btPause,MonoInstance<H_GameStateController>.instance.UIbuttonClick);
		UIBase.AddBtnDelegateEvent(btSpeedUp,MonoInstance<H_GameStateController>.instance.UIbuttonClick);
		
		UIBase.AddBtnDelegateEvent(btRight,MonoInstance<H_GameStateController>.instance.onButtonDown);
		UIBase.AddBtnDelegateEvent(btLeft,MonoInstance<H_GameStateController>.instance.onButtonDown);
		
		// All three speed-up panel buttons share one handler, which tells them apart by comparing
		// the sender with btn_buy.
		UIBase.AddBtnDelegateEvent(btn_buy,H_UIPlaying.instance.speedup_event);
		UIBase.AddBtnDelegateEvent(btn_cancel,H_UIPlaying.instance.speedup_event);
		UIBase.AddBtnDelegateEvent(btn_cancel2,H_UIPlaying.instance.speedup_event);
	}
	
	void OnDestroy()
	{
		// When the controller is already gone, no handler is removed at all, including the
		// speed-up ones tied to H_UIPlaying.
		if(MonoInstance<H_GameStateController>.instance==null)
		{
			return;
		}
		
		UIBase.RemoveBtnDelegateEvent(btFire,MonoInstance<H_GameStateController>.instance.UIbuttonClick);
		UIBase.RemoveBtnDelegateEvent(btHealthAdd,MonoInstance<H_GameStateController>.instance.UIbuttonClick);
		UIBase.RemoveBtnDelegateEvent(btLeft,MonoInstance<H_GameStateController>.instance.onButtonDown);
		UIBase.RemoveBtnDelegateEvent(btPause,MonoInstance<H_GameStateController>.instance.UIbuttonClick);
		UIBase.RemoveBtnDelegateEvent(btRight,MonoInstance<H_GameStateController>.instance.onButtonDown);
		UIBase.RemoveBtnDelegateEvent(btSpeedUp,MonoInstance<H_GameStateController>.instance.UIbuttonClick);
		
		UIBase.RemoveBtnDelegateEvent (btn_buy,H_UIPlaying.instance.speedup_event);
		UIBase.RemoveBtnDelegateEvent (btn_cancel,H_UIPlaying.instance.speedup_event);
		UIBase.RemoveBtnDelegateEvent (btn_cancel2,H_UIPlaying.instance.speedup_event);
		
	}

}
