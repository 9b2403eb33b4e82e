/*
 * Plays named clips on an Animation for show and hide. When the clip is missing, the end handler
 * runs at once and its callback fires before start returns. Otherwise Update polls isPlaying and
 * finishes the transition once playback stops.
 */
using UnityEngine;
public class UIShowHideAnimtion:UIShowHideAnimBase
{
	public Animation animationHolder;
	public string strShowAnim = "ui_show";
	public string strHideAnim = "ui_hide";
	
	/// <summary>
	/// Sets state back to NULL before the callback, so the callback sees isAnimating false and can
	/// start another transition.
	/// </summary>
	public void onAnimHideOver(){
		state = ShowHideAnimState.NULL;
		
		if(onHideAnimOver != null)
			onHideAnimOver(this);
	}
	
	public void onAnimShowOver(){
		state = ShowHideAnimState.NULL;
		
		if(onShowAnimOver != null)
			onShowAnimOver(this);
	}
	
	public override void startHide(){
		// The indexer is null for a clip name the Animation doesn't hold, and that case skips
		// straight to the end handler.
		if(animationHolder[strHideAnim] != null)
		{
			state = ShowHideAnimState.HIDING;
			
			animationHolder.Play(strHideAnim);
		}
		else
			onAnimHideOver();
	}
	
	public override void startShow(){
		if(animationHolder[strShowAnim] != null)
		{
			state = ShowHideAnimState.SHOWING;
			
			animationHolder.Play(strShowAnim);
		}
		else
			onAnimShowOver ();
	}
	
	/// <summary>
	/// Ends the transition on the first frame the Animation reports it is no longer playing.
	/// </summary>
	void Update(){
		if(state == ShowHideAnimState.SHOWING)
		{
			if(!animationHolder.isPlaying){
				onAnimShowOver();
			}
		}
		else if(state == ShowHideAnimState.HIDING)
		{
			if(!animationHolder.isPlaying){
				onAnimHideOver();
			}			
		}
	}
	
}
