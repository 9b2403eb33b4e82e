using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Puts road blocks on the road ahead of the car every so many meters driven, at a random place
/// across it. Blocks are loaded from Resources as "Highway/H_RoadBlock" + a random index below
/// blockTypeCount and pooled like the zombies.
/// </summary>
public class H_RoadBlockCreator : MonoInstance<H_RoadBlockCreator>
{
	public const string PREFAB_PATH = "Highway/H_RoadBlock";

	public int blockTypeCount = 2;
	public float createZ = 150f;
	public float firstCreateDistance = 150f;
	public Vector2 createDistanceRange = new Vector2(60f, 120f);
	public float roadHalfWidth = 6f;
	public float nearCarDistance = 40f;

	private List<H_RoadBlock> blockList = new List<H_RoadBlock>();
	private List<H_RoadBlock> recycledList = new List<H_RoadBlock>();

	private float distanceFlag;
	private float nextCreateDistance;

	private void Start()
	{
		nextCreateDistance = firstCreateDistance;
	}

	private void Update()
	{
		if (!H_ZombieCreator.canCreate())
		{
			return;
		}

		distanceFlag += H_Car.speed_Z * Time.deltaTime;
		if (distanceFlag >= nextCreateDistance)
		{
			distanceFlag = 0f;
			nextCreateDistance = Random.Range(createDistanceRange.x, createDistanceRange.y);
			createBlock();
		}
	}

	private H_RoadBlock createBlock()
	{
		int type = Random.Range(0, blockTypeCount);
		H_RoadBlock block = getBlock(type);
		if (block == null)
		{
			return null;
		}

		block.transform.parent = transform;
		block.transform.position = new Vector3(Random.Range(-roadHalfWidth, roadHalfWidth), 0f, createZ);
		block.reset();
		blockList.Add(block);
		return block;
	}

	private H_RoadBlock getBlock(int type)
	{
		for (int i = 0; i < recycledList.Count; i++)
		{
			if (recycledList[i].type == type)
			{
				H_RoadBlock recycled = recycledList[i];
				recycledList.RemoveAt(i);
				recycled.gameObject.SetActive(true);
				return recycled;
			}
		}

		GameObject prefab = Resources.Load(PREFAB_PATH + type) as GameObject;
		if (prefab == null)
		{
			Debug.LogError("no road block prefab: " + PREFAB_PATH + type);
			return null;
		}

		GameObject o = Object.Instantiate(prefab) as GameObject;
		H_RoadBlock block = o.GetComponent<H_RoadBlock>();
		block.type = type;
		return block;
	}

	public void recycle(H_RoadBlock block)
	{
		if (recycledList.Contains(block))
		{
			return;
		}

		blockList.Remove(block);
		block.isMoving = false;
		block.transform.parent = transform;
		block.gameObject.SetActive(false);
		recycledList.Add(block);
	}

	/// <summary>
	/// After save me the blocks around the car are taken away so the car restarts on a clear road.
	/// </summary>
	public void clearNearCarBlock()
	{
		for (int i = blockList.Count - 1; i >= 0; i--)
		{
			if (blockList[i].transform.position.z < nearCarDistance)
			{
				recycle(blockList[i]);
			}
		}
	}

	public void reset()
	{
		for (int i = blockList.Count - 1; i >= 0; i--)
		{
			recycle(blockList[i]);
		}

		distanceFlag = 0f;
		nextCreateDistance = firstCreateDistance;
	}
}
