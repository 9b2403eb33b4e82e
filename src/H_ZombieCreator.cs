using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Puts zombies at the roadside ahead of the car, one every few meters driven, on both sides in
/// turn. The type is drawn from the current level's create probabilities and loaded from
/// Resources as "Highway/H_Zombie" + type. Zombies are pooled: recycled ones wait inactive under
/// this object until a zombie of the same type is wanted.
/// </summary>
public class H_ZombieCreator : MonoInstance<H_ZombieCreator>
{
	public const string PREFAB_PATH = "Highway/H_Zombie";

	public int leftCreatedCount;
	public int rihgtCreatedCount;

	public float createZ = 150f;
	public Vector2 createDistanceRange = new Vector2(40f, 80f);
	// distance from the road middle
	public Vector2 createSideRange = new Vector2(4f, 9f);
	public float roadHalfWidth = 6f;
	public float nearCarDistance = 40f;

	public List<H_Zombie> zombieList = new List<H_Zombie>();
	private List<H_Zombie> recycledList = new List<H_Zombie>();

	private float distanceFlag;
	private float nextCreateDistance;

	private void Start()
	{
		nextCreateDistance = Random.Range(createDistanceRange.x, createDistanceRange.y);
	}

	/// <summary>
	/// Zombies and road blocks appear only while the car drives on in a running game.
	/// </summary>
	public static bool canCreate()
	{
		H_GameStateController controller = MonoInstance<H_GameStateController>.instance;
		if (controller == null || controller.stateMachine == null)
		{
			return false;
		}

		H_Car car = MonoInstance<H_Car>.instance;
		return controller.stateMachine.isInState(H_GameStatePlaying.getInstance()) && !controller.hasOver
			&& !controller.isPauseGameProgress && !car.hasArrived && !car.hasDie;
	}

	private void Update()
	{
		if (!canCreate())
		{
			return;
		}

		distanceFlag += H_Car.speed_Z * Time.deltaTime;
		if (distanceFlag >= nextCreateDistance)
		{
			distanceFlag = 0f;
			nextCreateDistance = Random.Range(createDistanceRange.x, createDistanceRange.y);
			createZombie();
		}
	}

	/// <summary>
	/// Sides take turns by count, so neither side gets more than one zombie ahead of the other.
	/// Bonus zombies stand on the road itself instead of at its side.
	/// </summary>
	private H_Zombie createZombie()
	{
		H_ZombieProperty[] properties = H_Data.getCurrentLevelData().zombiePropertyList;
		float[] probabilityList = new float[properties.Length];
		for (int i = 0; i < properties.Length; i++)
		{
			probabilityList[i] = properties[i].createProbability;
		}
		int type = MathHelper.getRandomByProbalility(probabilityList);

		H_Zombie zombie = getZombie(type);
		if (zombie == null)
		{
			return null;
		}

		bool isLeft;
		if (leftCreatedCount != rihgtCreatedCount)
		{
			isLeft = leftCreatedCount < rihgtCreatedCount;
		}
		else
		{
			isLeft = Random.Range(0, 2) == 0;
		}

		if (isLeft)
		{
			leftCreatedCount++;
		}
		else
		{
			rihgtCreatedCount++;
		}

		float x;
		if (zombie.isBonusZombie)
		{
			x = Random.Range(-roadHalfWidth, roadHalfWidth);
		}
		else
		{
			x = Random.Range(createSideRange.x, createSideRange.y) * (isLeft ? -1f : 1f);
		}

		zombie.type = type;
		zombie.isInLeft = isLeft;
		zombie.transform.parent = transform;
		zombie.setPos(new Vector3(x, 0f, createZ));
		zombie.reset();

		zombieList.Add(zombie);
		return zombie;
	}

	private H_Zombie getZombie(int type)
	{
		for (int i = 0; i < recycledList.Count; i++)
		{
			if (recycledList[i].type == type)
			{
				H_Zombie recycled = recycledList[i];
				recycledList.RemoveAt(i);
				recycled.gameObject.SetActive(true);
				return recycled;
			}
		}

		GameObject prefab = Resources.Load(PREFAB_PATH + type) as GameObject;
		if (prefab == null)
		{
			Debug.LogError("no highway zombie prefab: " + PREFAB_PATH + type);
			return null;
		}

		GameObject o = Object.Instantiate(prefab) as GameObject;
		return o.GetComponent<H_Zombie>();
	}

	/// <summary>
	/// A zombie may be recycled more than once (left behind and then freed from the car); only the
	/// first counts.
	/// </summary>
	public void recycle(H_Zombie zombie)
	{
		if (recycledList.Contains(zombie))
		{
			return;
		}

		MonoInstance<H_Car>.instance.detachZombieFromHang(zombie);
		zombieList.Remove(zombie);
		zombie.isMoving = false;
		zombie.jumpTarget = null;
		zombie.transform.parent = transform;
		zombie.gameObject.SetActive(false);
		recycledList.Add(zombie);
	}

	/// <summary>
	/// After save me the zombies close to the car (hanging, jumping or just ahead) are taken away.
	/// </summary>
	public void clearNearCarZombie()
	{
		for (int i = zombieList.Count - 1; i >= 0; i--)
		{
			if (i >= zombieList.Count)
			{
				continue;
			}

			H_Zombie zombie = zombieList[i];
			if (zombie.transform.position.z < nearCarDistance || zombie.jumpTarget != null
				|| zombie.transform.parent != transform)
			{
				zombie.hideHealthProgress();
				recycle(zombie);
			}
		}
	}

	public void destroyAll()
	{
		foreach (H_Zombie zombie in zombieList)
		{
			zombie.hideHealthProgress();
			Object.Destroy(zombie.gameObject);
		}
		foreach (H_Zombie zombie in recycledList)
		{
			Object.Destroy(zombie.gameObject);
		}
		zombieList.Clear();
		recycledList.Clear();
	}

	public void reset()
	{
		for (int i = zombieList.Count - 1; i >= 0; i--)
		{
			if (i < zombieList.Count)
			{
				zombieList[i].hideHealthProgress();
				recycle(zombieList[i]);
			}
		}

		leftCreatedCount = 0;
		rihgtCreatedCount = 0;
		distanceFlag = 0f;
	}
}
