using UnityEngine;

public class TestAwakeTwo : MonoBehaviour {

	private static TestAwakeTwo _instance;
	
	// Use this for initialization
	void Awake () {
		_instance = this;
	}
	
	// Use this for initialization
	void Start () {
		// Runs in Start, after every Awake, so TestAwakeOne's instance is set by now.
		TestAwakeOne.GetInstance().DebugInfo();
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
