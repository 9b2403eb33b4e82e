/*
 * Logs each touch's finger ID and the real time when it begins, ends or is cancelled, and on begin
 * also logs the current touch count.
 */
using UnityEngine;

public class TouchTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		for(int i =0; i< Input.touchCount; i++){
			Touch touch = Input.GetTouch(i);
			if(touch.phase == TouchPhase.Began){
				Debug.Log("****touch "+touch.fingerId+":Began. at time:" + Time.realtimeSinceStartup + "; touchcount:" + Input.touchCount);
			}
			if(touch.phase == TouchPhase.Ended){
				Debug.Log("****touch "+touch.fingerId+":Ended. at time:" + Time.realtimeSinceStartup);
			}
			if(touch.phase == TouchPhase.Canceled){
				Debug.Log("****touch "+touch.fingerId+":Canceled. at time:" + Time.realtimeSinceStartup);
			}
		}
	
	}
}
