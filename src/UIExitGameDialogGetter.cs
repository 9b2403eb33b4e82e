/*
 * Exit dialog references: three buttons, the frame, and title and bottom blocks with two anchors
 * each.
 */
using UnityEngine;

public class UIExitGameDialogGetter : MonoBehaviour {

	public MyButton btOk;
	public MyButton btCancel;
	public MyButton btMoregames;
	
	public GUITexture imgNoAdsFrame;
	
	public Transform title;
	public Transform posTitle1;
	public Transform posTitle2;
	
	public Transform bottom;
	public Transform posBottom1;
	public Transform posBottom2;
}
