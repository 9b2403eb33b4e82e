using UnityEngine;

public class TestAwakeOne : MonoBehaviour {

	private static TestAwakeOne _instance;
	
	// Use this for initialization
	void Awake () {
		_instance = this;
	}
	
	void Start () {
		// Runs in Start, after every Awake, so TestAwakeTwo's instance is set by now.
		TestAwakeTwo.GetInstance().DebugInfo();
	}
	// Update is called once per frame
	void Update () {
	
	}
	
	public static TestAwakeOne GetInstance()
	{
		return _instance;
	}
	
	public void DebugInfo()
	{
		Debug.Log("TestAwakeOne/////////////////////////");
	}
}
