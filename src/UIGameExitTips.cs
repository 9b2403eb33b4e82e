using UnityEngine;

public class UIGameExitTips : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void YesButtonOnClick(){
        // Confirming hands control to the menu controller's exit routine.
        MonoInstance<GameMenuController>.instance.ExitMenu(" ");
	}

	public void NoButtonOnClick(){
		// Cancelling only hides the dialog. The object stays for reuse.
		this.gameObject.SetActive (false);
	}

}
