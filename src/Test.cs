/*
 * At Start, registers a handler that toggles btn_endless on or off at each click of btn_story.
 */
using UnityEngine;

public class Test : MonoBehaviour {
	public GameObject btn_story;
	public GameObject btn_endless;
	
	void Start () {

		UIBase.AddBtnDelegateEvent(btn_story , BtnStory);
	}
	
	void Update () {
	
	}
	
	public void BtnStory(GameObject _obj)
	{

		btn_endless.SetActive(!btn_endless.activeSelf);
	}
}
