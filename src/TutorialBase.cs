using UnityEngine;
//遮罩对应的教学编码
public class TutorialBase : MonoBehaviour {

	//需要改变状态的教学
	public TutorialType nextTutorial;

	/// <summary>
	/// Holds only nextTutorial, set in the Inspector; Start and Update are empty.
	/// </summary>
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
