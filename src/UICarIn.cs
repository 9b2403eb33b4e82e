/*
 * Singleton screen that builds its prefab through the shared creator and keeps the prefab's
 * UICarInGetter so the base UI class can fetch or drop it.
 */
using UnityEngine;

public class UICarIn : UIBase
{
	public UICarInGetter uiGetter;
	
	public static UICarIn instance;
	// Use this for initialization
	public void Awake()
	{
		// A second instance only logs a warning and leaves the first registered; OnDestroy clears
		// the static slot.
		if(instance!=null && instance!=this)
		{
			Debug.LogWarning(instance.name + " instance should be singleton!");
		}
		else
		{
			instance = this;
		}	
	}

	protected override void internalCreateUI ()
	{
		GameObject uiObject = creator.createUI(transform, prefabName);
		
		//get the unit getter
		if(uiObject!=null)
		{
			uiGetter = uiObject.GetComponent<UICarInGetter>();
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
	
	public void OnDestroy()
	{
		instance = null;
	}

	protected override void onInternalUIInit ()
	{
		base.onInternalUIInit ();
	}
}
