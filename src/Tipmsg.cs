/*
 * Hides its own GameObject 2.5 seconds after each time it is enabled.
 */
using UnityEngine;

public class Tipmsg : MonoBehaviour {

	
	private GameObject win;
	
	
	void  Awake (){
		win = base.transform.gameObject;
	}
	void  CancelWin (){
		
		win.SetActive(false);
	}
	void  OnEnable (){
		
		Invoke("CancelWin",2.5f);
	}
	void  Update (){
	
	}
}
