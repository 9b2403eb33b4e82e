/*
 * Exposes one Transform, holderPoint, set in the inspector for other scripts to read.
 */
using UnityEngine;

public class P_WeaponHolderPointGetter : MonoBehaviour {

	public Transform holderPoint;
	
}
