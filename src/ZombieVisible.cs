using UnityEngine;

/// <summary>
/// Copies renderer visibility callbacks onto the linked zombie's isVisible flag.
/// </summary>
public class ZombieVisible : MonoBehaviour {
	public Zombie zombie;
	
	void OnBecameInvisible(){
		zombie.isVisible=false;
	}
	void OnBecameVisible(){
		zombie.isVisible=true;
	}
}
