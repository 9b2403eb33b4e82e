/*
 * Base for screen show and hide transitions. Subclasses set state while animating and call
 * onShowAnimOver or onHideAnimOver when done. isAnimating reports whether state is anything other
 * than NULL.
 */
using UnityEngine;
public class UIShowHideAnimBase:MonoBehaviour
{
	public delegate void ShowHideAnimEvent (UIShowHideAnimBase showHideAnim);
	
	public enum ShowHideAnimState{
		NULL				= 0,
		SHOWING             = 1,
		HIDING				= 2,
	}
	
	public ShowHideAnimState state = ShowHideAnimState.NULL;
	public float timeFlag = 0;
	
	public ShowHideAnimEvent onShowAnimOver;
	public ShowHideAnimEvent onHideAnimOver;
	
	public virtual bool isAnimating(){
		return state != ShowHideAnimState.NULL;		
	}
	
	/// <summary>
	/// Empty by default, so a plain instance never enters an animating state or fires its
	/// callbacks.
	/// </summary>
	public virtual void startHide(){}
	public virtual void startShow(){}
}
