/*
 * Exit confirmation dialog whose layout depends on whether the platform's small full-screen view
 * is shown. show asks Platform, and updateView moves the title and bottom under one of two anchor
 * pairs. onPlatfomFullScreenSmallClosed switches to the framed layout once that view closes.
 * Clicks arrive through onButtonClick via the MyButton registration in UIDialogBase.
 */
using UnityEngine;

public class UIExitGameDialog : UIDialogBase
{	
    public UIExitGameDialogGetter uiGetter;
	
	public static UIExitGameDialog instance;
	
	protected void Awake ()
	{
		if ((instance != null) && (instance != this))
		{
			Debug.LogWarning(instance.name + " instance should be singleton!");
		}
		else
		{
			instance = this;
		}
	}

	public override void hide ()
	{
		base.hide();

		Platform.hideFullScreenSmall();
	}
	
	protected override void internalCreateUI ()
	{
		GameObject OjUIExitGameDialog = creator.createUI(transform, prefabName);
		
		if (OjUIExitGameDialog != null)
		{
			uiGetter = OjUIExitGameDialog.GetComponent<UIExitGameDialogGetter>();
		}
	}
	
	protected override MonoBehaviour internalGetUIGetter ()
	{
		return uiGetter;
	}
	
	protected override void internalSetUIGetterNull ()
	{
		uiGetter = null;
	}

	public override void onButtonClick (MyButton bt)
	{
		if (bt == uiGetter.btOk)
		{
			Platform.quitGame();
			
			// quit game
			Application.Quit();
			Debug.Log("unity quit");
		}
		else if (bt == uiGetter.btCancel)
		{
			MonoInstance<UISwitcher>.instance.backToLastUI();
		}
		else if (bt == uiGetter.btMoregames)
		{
			Platform.showMoreGames();
		}
	}
	
	protected void OnDestroy()
	{
		// Clears the static slot only when it points at this object, so a rejected duplicate does
		// not unregister the live one.
		if (instance == this)
			instance = null;
	}

	public void onPlatfomFullScreenSmallClosed ()
	{
		Debug.Log("onPlatfomFullScreenSmallClosed");
		// Does nothing unless the prefab exists and is active, since updateView touches uiGetter.
		if((uiGetter!=null) && uiGetter.gameObject.active)
		{
			updateView(false);
		}
	}
	
	private void setLocalPosZero (Transform trans)
	{
		// Keeps z so the element's depth stays as it was after reparenting.
		trans.localPosition = new Vector3(0, 0, trans.localPosition.z);
	}
	
	public override void show ()
	{
		base.show();

		updateView(Platform.willShowFullScreenSamll());
	}
	
	private void updateView (bool isShowAds)
	{
		if (isShowAds)
		{
			Platform.showFullScreenSmallExit();
			uiGetter.imgNoAdsFrame.enabled = false;
			uiGetter.title.parent = uiGetter.posTitle1;
			setLocalPosZero(uiGetter.title);
			
			uiGetter.bottom.parent = uiGetter.posBottom1;
			setLocalPosZero(uiGetter.bottom);
		}
		else
		{
			uiGetter.imgNoAdsFrame.enabled = true;
			uiGetter.title.parent = uiGetter.posTitle2;
			setLocalPosZero(uiGetter.title);
			
			uiGetter.bottom.parent = uiGetter.posBottom2;
			setLocalPosZero(uiGetter.bottom);
		}
	}
}
