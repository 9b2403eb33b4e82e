/*
 * Loads a UI prefab from Resources, or takes one directly, and instantiates it under a parent. It
 * remembers the latest instance so desdroyUI can destroy it and free unused assets. Timing logs
 * print only when GameController.isLog is set.
 */
using UnityEngine;

public class UICreator
{
	/// <summary>
	/// Only the most recent instance is kept, so desdroyUI removes just that one.
	/// </summary>
	private GameObject ojUI;

	public GameObject createUI (Transform parent, string UIPrefabName)
	{
		float start = Time.realtimeSinceStartup;
		if(GameController.isLog)
		Debug.Log("resouce load start time:" + start);
		
		Object UIPrefab = Resources.Load(UIPrefabName, typeof (GameObject));
		if(GameController.isLog)
		Debug.Log("resouce load end time:" + Time.realtimeSinceStartup + " | time:" + (Time.realtimeSinceStartup - start));
		
		if (UIPrefab == null)
		{
			Debug.LogWarning("forget make a " + UIPrefabName + " prefab in Resources folder");
			return null;
		}

		start = Time.realtimeSinceStartup;
		if(GameController.isLog)
		Debug.Log("Instantiate start time:" + start);
		
		ojUI = Object.Instantiate(UIPrefab) as GameObject;
		
		ojUI.SetActiveRecursively(true);
		if(GameController.isLog)
		Debug.Log("Instantiate end time:" + Time.realtimeSinceStartup + " | time:" + (Time.realtimeSinceStartup - start));	

		if (ojUI != null)
		{
			ojUI.transform.parent = parent;
		}
		else
		{
			Debug.LogWarning("create " + parent.name + " UI failed");
		}
		
		return ojUI;
	}
	
	public GameObject createUI (Transform parent, GameObject uiPrefab)
	{
		ojUI = Object.Instantiate(uiPrefab) as GameObject;
		
		if (ojUI != null)
		{
			ojUI.transform.parent = parent;
		}
		else
		{
			Debug.LogWarning("create " + parent.name + " UI failed");
		}
		
		return ojUI;
	}

	public void desdroyUI ()
	{
		Object.Destroy(ojUI);
		ojUI = null;
		// After destroying, unused assets are unloaded and a garbage collection is forced to
		// release the prefab's memory.
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}
}
