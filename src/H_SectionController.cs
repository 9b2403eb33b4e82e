using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the level being driven and keeps the road under the car: sectionCount road sections of
/// sectionLength laid end to end pass back with the car's speed, and a section left behind is moved
/// to the front. The sections are loaded from Resources as "Highway/H_Section" + the highway scene
/// index.
/// </summary>
public class H_SectionController : MonoInstance<H_SectionController>
{
	public const string PREFAB_PATH = "Highway/H_Section";

	public H_LevelData levelData;

	public float sectionLength = 100f;
	public int sectionCount = 3;

	private List<Transform> sectionList = new List<Transform>();

	private void Awake()
	{
		base.Awake();

		if (GameController.gameMode == GameMode.ENDLESS_H)
		{
			levelData = H_Data.getEndlessLevelData(0);
		}
		else
		{
			levelData = H_Data.getLevelData(GameController.getHighwayLevelIndex());
		}

		GameObject prefab = Resources.Load(PREFAB_PATH + GameController.H_SceneIndex) as GameObject;
		if (prefab != null)
		{
			for (int i = 0; i < sectionCount; i++)
			{
				GameObject o = Object.Instantiate(prefab) as GameObject;
				o.transform.parent = transform;
				sectionList.Add(o.transform);
			}
		}
		placeSections();
	}

	/// <summary>
	/// The first section starts one length behind the car.
	/// </summary>
	private void placeSections()
	{
		for (int i = 0; i < sectionList.Count; i++)
		{
			sectionList[i].position = new Vector3(0f, 0f, (i - 1) * sectionLength);
		}
	}

	public void reset()
	{
		placeSections();
	}

	private void Update()
	{
		float backward = H_Car.speed_Z * Time.deltaTime;
		for (int i = 0; i < sectionList.Count; i++)
		{
			Transform section = sectionList[i];
			Vector3 pos = section.position;
			pos.z -= backward;
			if (pos.z < -sectionLength)
			{
				pos.z += sectionLength * sectionList.Count;
			}
			section.position = pos;
		}
	}
}
