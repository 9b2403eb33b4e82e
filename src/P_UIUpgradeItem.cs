/*
 * One upgrade row: it sets a label, scales a progress bar to a level out of 5, and switches its
 * upgrade button's sprite and collider on or off. The full bar width is recorded once, before any
 * resize.
 */
using UnityEngine;

public class P_UIUpgradeItem : MonoBehaviour {

	public GameObject btUpgrade;
	public UILabel txtName;
	public UISprite imgLevelProgress;
	public Texture texUpgraded;
	public Texture texUnUpgraded;
	private const int LEVEL_COUNT = 5;
	/// <summary>
	/// Bar width at level 5, read once so that later resizes do not shrink the reference width.
	/// </summary>
	private float levleProgressMaxLength;
	
	private bool isInit = false;
	
	private void init(){
		if(!isInit){
			isInit = true;	
			levleProgressMaxLength = imgLevelProgress.width;
		}
	}
	
	void Start()
	{
		init();
	}
	
	public void refreshLevelProgress(int level){
		// Called here too because a refresh can come before Start; otherwise the maximum length
		// would still be 0.
		init();
		// Level 3 gives 0.6 of the full width; the int cast truncates the pixel count.
		float percent = (float)level/LEVEL_COUNT;
		imgLevelProgress.SetDimensions((int)(levleProgressMaxLength*percent),imgLevelProgress.height);
	}
	
	public void setIsUpgraded(bool enable){
		if(enable){
			btUpgrade.transform.GetComponent<UISprite>().spriteName
			= btUpgrade.transform.GetComponent<UIButton>().normalSprite
			= texUpgraded.name;
			
			// With the collider on, the button can be clicked; the else branch turns it off, so a
			// row that cannot be upgraded ignores clicks.
			btUpgrade.transform.GetComponent<UIButton>().GetComponent<Collider>().enabled = true;
		}else{
			btUpgrade.transform.GetComponent<UISprite>().spriteName
			= btUpgrade.transform.GetComponent<UIButton>().normalSprite
			= texUnUpgraded.name;
			
			btUpgrade.transform.GetComponent<UIButton>().GetComponent<Collider>().enabled = false;
		}
	}
	
	public void setName(string name){
		this.txtName.text = name;
	}
	
	
}
