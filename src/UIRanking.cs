/*
 * Ranking screen built from a prefab. Creation resets the prefab to the local origin at unit
 * scale, showImp also runs the head bar's showImp, and hiding closes the platform feature view and
 * saves all game data.
 */
using UnityEngine;

public class UIRanking : UIBase {

public UIRankingGetter uiGetter;

public static UIRanking instance;

	protected void Awake()
	{
		// Keeps the first registered instance; duplicates only warn.
		if (instance != null && instance != this)
		{
			Debug.LogWarning(instance.name + " instance should be singleton!");
		}
		else
		{
			instance = this;
		}
	}

	#region [UI GAMELOSE part  event   start]

	protected override void internalCreateUI()
	{
		GameObject upe = this.creator.createUI(transform, prefabName);
		if (upe != null)
		{
			uiGetter = upe.GetComponent<UIRankingGetter>();
		}
		upe.transform.localScale = Vector3.one;
		upe.transform.localPosition = Vector3.zero;
	}
	protected override MonoBehaviour internalGetUIGetter()
	{
		return uiGetter;
	}
	protected override void internalSetUIGetterNull()
	{
		uiGetter = null;
	}

	#endregion
	#region [UI GAMELOSE otherfunction  button  event   start]

    private void OnEnable()
    {
      
    }
    private void OnDisable()
    {
      
    }

    private void OnDestroy()
    {
        instance = null; 
    }
	#endregion

    #region UI show hide function

    public override void show()
    {
        base.show();
       
    }

    public override void showImp()
    {
        base.showImp();
        UIHead.instance.showImp();

    }

    public override void hide()
    {
        base.hide();
      
        // Runs on every hide, after the base hide: the feature view is closed first, then all data
        // is saved.
        Platform.hideFeatureView();
        GameData.saveAllData();
    }
    #endregion
   
}
