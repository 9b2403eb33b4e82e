using UnityEngine;

public class TestAwakeTwo : MonoBehaviour {

	private static TestAwakeTwo _instance;
	
	// Use this for initialization
	void Awake () {
		_instance = this;
		
		// Works only if TestAwakeOne's Awake already ran; otherwise GetInstance returns null.
		TestAwakeOne.GetInstance().DebugInfo();
	}
	
	// Use this for initialization
	void Start () {
	}
	// Update is called once per frame
	void Update () {
	
	}
	
	public static TestAwakeTwo GetInstance()
	{
		return _instance;
	}
	
	public void DebugInfo()
	{
		Debug.Log("TestAwakeTwo/////////////////////////");
	}
}
