/*
 * Shows one mission button: its locked, gunner or other state, a night marker, and a row of earned
 * stars.
 */
using UnityEngine;

public class UIChapterMissionItem : MonoBehaviour
{
	public GameObject btMission;

	public UISprite[] imgStars;
	
	public Texture texLocked;
	public Texture texGunner;
	public Texture texHighway;
	
	public UILabel txtNum;

	public UISprite imgNightMode;

	public UISprite currentmission;
	public UISprite currentmissiondot;
	public GameObject starbk;
	public UISprite[] imgstarsbk;
	
	private int currentViewState = -1;

	public void setStars (int starCount)
	{
		// The first starCount stars are lit and the rest show their background; with 2 of 3, stars
		// 0 and 1 light and slot 2 shows its background. imgstarsbk needs at least as many entries
		// as imgStars.
		for (int i = 0; i < (imgStars.Length); i++)
		{
			if (i < starCount)
			{
				imgStars[i].enabled = true;
				imgstarsbk[i].enabled = false;
			}
			else
			{
				imgStars[i].enabled = false;
				imgstarsbk[i].enabled = true;
			}
		}
	}

	public void setStateView (int state, bool isNightMode)
	{
		this.currentViewState = state;
		
		if(state == 0)
		{
			//button
			btMission.GetComponent<UIButton>().normalSprite = "94";
			// The locked sprite is resized and the stars and number are hidden; further down, the
			// night marker stays off whatever isNightMode says.
			btMission.transform.GetComponent<UISprite>().SetDimensions(36, 63);
			starbk.SetActive(false);
			for (int i = 0; i < imgStars.Length; i++)
			{
				imgStars[i].enabled = false;
			}
			txtNum.enabled = false;
		}
		else if (state == 1)
		{
			//button
			btMission.GetComponent<UIButton>().normalSprite = "icon_map_3";
			starbk.SetActive(true);
			txtNum.enabled = true;
		}
		else
		{
			//button
			btMission.GetComponent<UIButton>().normalSprite = "icon_map_4";
			starbk.SetActive(true);
			txtNum.enabled = true;
		}

		if (state == 0)
		{
			imgNightMode.enabled = false;
		}
		else
		{
			imgNightMode.enabled = isNightMode;
		}
	}
}
