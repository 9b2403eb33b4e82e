using UnityEngine;

/// <summary>
/// A MonoBehaviour attached in a scene; its Start runs but does nothing.
/// </summary>
public class YijiePay : MonoBehaviour {

    // Use this for initialization
    void Start () {
		
	}
	
}
