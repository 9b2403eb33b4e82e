/*
 * Empty component that marks the root of the car-in prefab for lookup.
 */
using UnityEngine;

public class UICarInGetter : MonoBehaviour {
}
