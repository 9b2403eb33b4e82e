/*
 * Spins its transform by curVec degrees per second on each axis.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {

    public Vector3 curVec;
	void Start () {
	
	}
	
	void Update () {

        transform.Rotate(curVec * Time.deltaTime);
	}
}
