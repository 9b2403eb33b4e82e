/*
 * Fades a UI sprite up and back down once per flash call, with alpha changing by alphaSpeed per
 * second; at 5, the rise and the fall take 0.2 s each. reset hides the sprite at once.
 */
using UnityEngine;

public class MuzzleFlash : MonoInstance<MuzzleFlash> {

    public UISprite icon;

    public float alphaSpeed = 5f;

    private float alphaFlag;
    private bool isAphaUp;
    private bool isFlash;
    public void flash()
    {
        // alphaFlag is kept, so a flash during a fade rises from the current alpha.
        isFlash = true;
        isAphaUp = true;
    }

    public void reset()
    {
        icon.color = new Color(1f, 1f, 1f, 0f);

        alphaFlag = 0f;
        isFlash = false;
        isAphaUp = true;
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        if (isFlash)
        {
            if (isAphaUp)
            {
                alphaFlag += Time.deltaTime * alphaSpeed;
                if ( alphaFlag >= 1)
                {
                    alphaFlag = 1;
                    isAphaUp = false;
                }
            }
            else
            {
                alphaFlag -= Time.deltaTime * alphaSpeed;
                if ( alphaFlag <= 0)
                {
                    alphaFlag = 0;
                    isFlash = false;
                }
            }
            icon.color = new Color(1f, 1f, 1f, alphaFlag);
        }
    }
}
