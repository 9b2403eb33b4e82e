/*
 * Fades a full-screen sprite. Showing starts opaque, scaled by two, and fades to transparent
 * before hiding the sprite. Hiding fades from transparent to opaque and leaves the sprite covering
 * the screen. Update advances the fade and fires the matching callback.
 */
using UnityEngine;

public class UIShowHideAnimCurtain : UIShowHideAnimBase {

	
    private const float delta_num = 2.0f;
	public UISprite curtain;


	Color allCoverColor = new Color(1, 1, 1, 1);
	Color allTransparentColor = new Color(1, 1, 1, 0);
	float animTime = 0.5f;

	public override void startHide(){
		curtain.color = allTransparentColor;
		curtain.enabled = true;
		timeFlag = 0;
		state = ShowHideAnimState.HIDING;
	}
	public override void startShow(){

		curtain.color = allCoverColor;
		curtain.enabled = true;
		timeFlag = 0;
		state = ShowHideAnimState.SHOWING;

		// Doubles the curtain's local scale while it covers the screen during the reveal.
		curtain.transform.localScale = delta_num  * Vector3.one;
	}
	
	void Update () {
		
		if(state == ShowHideAnimState.SHOWING)
		{
      		timeFlag += Time.deltaTime;
            
			// The lerp factor is timeFlag times 2, so at 0.25 s alpha is 0.5. The factor reaches 1
			// at 0.5 s, the same point animTime ends the fade.
			curtain.color = Color.Lerp(allCoverColor, allTransparentColor, timeFlag * delta_num);
			
			if(timeFlag > animTime)
			{
		        state = ShowHideAnimState.NULL;
                			
			    if(null != onShowAnimOver)
				    onShowAnimOver(this);

                // The sprite is disabled only after the show callback. The hide branch keeps it on
                // so the screen stays covered.
                curtain.enabled = false;

			}
		}
		
		else if(state == ShowHideAnimState.HIDING)
		{
			timeFlag += Time.deltaTime;
			
			curtain.color = Color.Lerp(allTransparentColor, allCoverColor, timeFlag * delta_num);

			if(timeFlag > animTime)
			{
				state = ShowHideAnimState.NULL;
				
				if(null != onHideAnimOver)
					onHideAnimOver(this);
			}
		}
		
	}
}
