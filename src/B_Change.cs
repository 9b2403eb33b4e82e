/*
 * Sets up a pay dialog each time it is enabled and reacts when the SDK reports a successful
 * payment. OnEnable picks one of four layouts from IsSpeedUp and GameData.BInterface. Each layout
 * sets which cancel and exchange objects show, the OK button's collider size and label text, and
 * the close button's sprite and position. While enabled, the component listens to
 * CytarenSdk.OnPayScucess. payOnsuccess grants ammo or speed to whichever game controller exists,
 * resumes that game and hides the dialog.
 */
using UnityEngine;

public class B_Change : MonoBehaviour {
	public GameObject cancelbtn1;
	public GameObject cancelbtn2;
	public GameObject exchange;
	public GameObject btOk;
	public GameObject labeldes;

	public bool IsSpeedUp;
	

	void Start () {
	}

	void OnEnable(){
		// Removing before adding keeps a single subscription even if OnEnable runs twice without
		// OnDisable in between; removing a handler that is not attached does nothing.
		CytarenSdk.OnPayScucess-=payOnsuccess;
		CytarenSdk.OnPayScucess+=payOnsuccess;
		// IsSpeedUp selects between two sets of layout numbers. The speed-up branch finds the OK
		// label by the child name "label" rather than the first UILabel in the children.
		if(!IsSpeedUp){
			// With BInterface set, the second cancel button is hidden, the exchange object is
			// shown and the OK collider is widened to 3000 by 3000.
			if(GameData.BInterface){
				cancelbtn2.SetActive(false);
				exchange.SetActive(true);
				btOk.transform.GetComponent<BoxCollider>().size=new Vector3(3000,3000);
				btOk.transform.GetComponentInChildren<UILabel>().text="领取";
				labeldes.transform.localPosition=new Vector3(0,-73,0);
				labeldes.GetComponent<UILabel>().fontSize=25;
				cancelbtn1.transform.GetComponent<UIButton>().normalSprite="btn_closed2";
				cancelbtn1.transform.GetComponent<UISprite>().spriteName="btn_closed2";
				// MakePixelPerfect sizes the sprite from the sprite just assigned, so it must run
				// after spriteName is set.
				cancelbtn1.transform.GetComponent<UISprite>().MakePixelPerfect();
				cancelbtn1.transform.localPosition=new Vector3(-333.3f,177.7f,0);
				cancelbtn1.transform.localScale=new Vector3(0.8f,0.8f,1);
			}else{

				cancelbtn2.SetActive(true);
				exchange.SetActive(false);
				btOk.transform.GetComponent<BoxCollider>().size=new Vector3(180,78);
				btOk.transform.GetComponentInChildren<UILabel>().text="购买";
				labeldes.transform.localPosition=new Vector3(0,0,0);
				labeldes.GetComponent<UILabel>().fontSize=30;
				cancelbtn1.transform.GetComponent<UIButton>().normalSprite="btn_closed";
				cancelbtn1.transform.GetComponent<UISprite>().spriteName="btn_closed";
				cancelbtn1.transform.GetComponent<UISprite>().MakePixelPerfect();
				cancelbtn1.transform.localPosition=new Vector3(305.5f,177f,0);
				cancelbtn1.transform.localScale=new Vector3(0.8f,0.8f,1);
			}
		}else{
			if(GameData.BInterface){
				cancelbtn2.SetActive(false);
				exchange.SetActive(true);
				btOk.transform.FindChild("label").GetComponent<UILabel>().text="领取";
				btOk.transform.GetComponent<BoxCollider>().size=new Vector3(2000,2000,0);
				cancelbtn1.transform.GetComponent<UIButton>().normalSprite="btn_closed2";
				cancelbtn1.transform.GetComponent<UISprite>().spriteName="btn_closed2";
				cancelbtn1.transform.GetComponent<UISprite>().MakePixelPerfect();
				cancelbtn1.transform.localPosition=new Vector3(-416.7f,222,0);
				labeldes.transform.localPosition=new Vector3(0,-94,0);
				labeldes.GetComponent<UILabel>().fontSize=30;
			}else{
				cancelbtn2.SetActive(true);
				exchange.SetActive(false);
				btOk.transform.FindChild("label").GetComponent<UILabel>().text="购买";
				btOk.GetComponent<BoxCollider>().size=new Vector3(139,51);
				cancelbtn1.GetComponent<UIButton>().normalSprite="btn_closed";
				cancelbtn1.transform.GetComponent<UISprite>().spriteName="btn_closed";
				cancelbtn1.transform.GetComponent<UISprite>().MakePixelPerfect();
				cancelbtn1.transform.localPosition=new Vector3(384.3f,223.8f,0);
				labeldes.transform.localPosition=new Vector3(0,0,0);
				labeldes.GetComponent<UILabel>().fontSize=40;
			}
		}
	}

	/// <summary>
	/// Pairs with OnEnable so a hidden dialog gets no payment callbacks.
	/// </summary>
	void OnDisable(){
		CytarenSdk.OnPayScucess-=payOnsuccess;
	}

	/// <summary>
	/// strID is never read. Both blocks run if both controllers exist. Hiding the dialog triggers
	/// OnDisable, which unsubscribes this handler.
	/// </summary>
	void payOnsuccess(string strID){
		if(GameStateController.instance!=null){
			Emitter.isbuybullet=true;
			WeaponController.instance.addAmmo(10);
			GameStateController.instance.resumeGame();
			gameObject.SetActive(false);
		}

		if(H_GameStateController.instance!=null){
			H_Car.instance.newaddSpeed(10);
			H_GameStateController.instance.resumeGame();
			H_GameStateController.instance.buySpeedUpCount++;
			gameObject.SetActive(false);
		}

		
	}

	void Update () {
	}
}
