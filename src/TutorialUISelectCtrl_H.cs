using UnityEngine;

/// <summary>
/// Popup that asks the player to choose button or tilt steering for the highway tutorial.
/// </summary>
public class TutorialUISelectCtrl_H : MonoInstance<TutorialUISelectCtrl_H>
{

    string animNameHide = "tutorial_ui_select_ctrl_hide";
    string animNameShow = "tutorial_ui_select_ctrl_show";

    public TutorialController.ExternalEndTutorialEvent endTutorial;

	public GameObject btButtonCtrl;
	public GameObject btTiltCtrl;
    /// <summary>
    /// Starts the hide animation and then immediately notifies the tutorial controller. The
    /// callback does not wait for the animation to finish.
    /// </summary>
    public void hide(){
        animation.Play(animNameHide);
        if (endTutorial != null)
            endTutorial();
    }
	
	/// <summary>
	/// UIBase.AddBtnDelegateEvent skips a handler whose method name is already registered, so both
	/// buttons can share onButtonClick without double calls. Added on each enable, as OnDisable
	/// removes them.
	/// </summary>
	void OnEnable () {
		UIBase.AddBtnDelegateEvent(btButtonCtrl, onButtonClick);
		UIBase.AddBtnDelegateEvent(btTiltCtrl, onButtonClick);
	}
	
	void OnDisable () {
		UIBase.RemoveBtnDelegateEvent(btButtonCtrl, onButtonClick);
		UIBase.RemoveBtnDelegateEvent(btTiltCtrl, onButtonClick);
	}

	
	/// <summary>
	/// Only the two choice buttons record a control mode and close the popup; any other object is
	/// ignored.
	/// </summary>
	public void onButtonClick (GameObject bt) {
		if(bt ==btButtonCtrl){
			GameData.isHighwayButtonCtrl = true;
			hide();
		}else if(bt == btTiltCtrl){
			GameData.isHighwayButtonCtrl = false;
			hide();
		}
	}


	/// <summary>
	/// Activates the whole hierarchy before playing the show animation, so the animation component
	/// is active when Play runs.
	/// </summary>
	public void show () {
		gameObject.SetActiveRecursively(true);

        animation.Play(animNameShow);
    }

	// Use this for initialization
	void Start () {
	
	}

    // Update is called once per frame
    void Update()
    {
	
	}

   

	
}
