/*
 * The first instance clones its object 1000 times; the static hasInit flag stops clones from
 * cloning again. Every instance runs 200 increments each frame.
 */
using UnityEngine;

public class testUpdate : CollideObject {
	private int count=0;
	private static bool hasInit=false;

	void dosth () {
		for(int i=0;i<200;++i){
			count++;
		}
	}
	
	void Start () {
		if(!hasInit){
			hasInit=true;
			for(int i=0;i<1000;++i){
				Instantiate(gameObject);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		dosth();
	}
}
