/*
 * Starts Umeng analytics with an app key and channel id, enables its logging, and draws two
 * buttons that report level start and finish.
 */
using UnityEngine;
using Umeng;

public class Example : MonoBehaviour {
	void Start () {
		//第一个参数 AppKey
		//第二个参数 Channel Id
		Analytics.StartWithAppKeyAndChannelId("app key", "App Store");
		
		Analytics.SetLogEnabled(true);
	}
	
	void OnGUI() {
		if(GUI.Button(new Rect(150, 100, 500, 100), "StartLevel")) {
			GA.StartLevel("your level name");
		}
		
		if(GUI.Button(new Rect(150, 300, 500, 100), "FinishLevel")) {
			GA.FinishLevel("your level name");
		}
	}
}
