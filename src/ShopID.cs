/*
 * Holds an integer shop item ID on a scene object; its Start and Update are empty.
 */
using UnityEngine;

public class ShopID : MonoBehaviour {

	//商品ID
	public int ID;

	void Start () {
	}
	

	void Update () {
	}
}
