/*
 * Slows time to a fifth and, on each physics step, logs the rigidbody's z rotation speed, how much
 * it changed, and how much that change itself changed.
 */
using UnityEngine;

public class testAngleAccelerate : MonoBehaviour {
	public float speed=0;
	public float accelerate=0;
	public float preAngle;

	void FixedUpdate () {
		// Treats the fixed step as 0.02 s scaled by timeScale: at 0.2 this is 0.004, so a 2-degree
		// step reads as 500 degrees per second.
		float divide=0.02f*Time.timeScale;
		float curSpeed=(rigidbody.rotation.eulerAngles.z-preAngle)/divide;
		preAngle=rigidbody.rotation.eulerAngles.z;
		float curAcce=(curSpeed-speed);
		speed=curSpeed;
		Debug.Log("speed:"+speed+"\t\taccelerate:"+accelerate+"\t\taccelerate^:"+(curAcce-accelerate));
		accelerate=curAcce;
	}

	// Use this for initialization
	void Start () {
		Time.timeScale=0.2f;
		preAngle=transform.eulerAngles.z;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
