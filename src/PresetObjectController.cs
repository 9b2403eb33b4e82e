/*
 * createPresets spawns count level-1 zombies and turns each into a bonus zombie. It takes the
 * preset points in random order, using each point once, and puts any zombies left over at random
 * spots on a ring. It keeps the spawned zombies and the count list, so reset can clear them and
 * make them again. clearAll recycles only those that are still bonus, alive and active; the others
 * are just dropped from the list.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Objects set out round the car before the fight: presetCountList[0] bonus zombies (no list in
/// endless mode: defaultBonusZombieCount) at presetPoints, or at random places between minDistance
/// and maxDistance from the car.
/// </summary>
public class PresetObjectController : MonoInstance<PresetObjectController>
{
	public Transform[] presetPoints;
	public int defaultBonusZombieCount = 2;
	public float minDistance = 10.0f;
	public float maxDistance = 18.0f;

	private List<Zombie> presetZombies = new List<Zombie>();
	private int[] lastPresetCountList;

	public void clearAll()
	{
		foreach (Zombie zombie in presetZombies)
		{
			if (zombie != null && zombie.isBonusZombie && !zombie.hasDie && zombie.gameObject.activeSelf)
			{
				MonoInstance<FactoryController>.instance.recycle(zombie.type, zombie.gameObject);
			}
		}
		presetZombies.Clear();
	}

	public void createPresets(int[] presetCountList)
	{
		lastPresetCountList = presetCountList;
		// A null list uses the default count, and an empty list gives 0. For example, {3} with two
		// preset points puts two zombies on those points and one on the ring.
		int count = defaultBonusZombieCount;
		if (presetCountList != null)
		{
			count = presetCountList.Length > 0 ? presetCountList[0] : 0;
		}

		List<Transform> freePoints = new List<Transform>();
		if (presetPoints != null)
		{
			freePoints.AddRange(presetPoints);
		}

		for (int i = 0; i < count; i++)
		{
			Vector3 pos;
			if (freePoints.Count > 0)
			{
				int index = Random.Range(0, freePoints.Count);
				pos = freePoints[index].position;
				freePoints.RemoveAt(index);
			}
			else
			{
				float angle = Random.Range(0f, 360f) * Mathf.Deg2Rad;
				// This ring is centred on the world origin with a radius between minDistance and
				// maxDistance: an angle of 90° and radius 12 give (12, 0, 0).
				pos = new Vector3(Mathf.Sin(angle), 0, Mathf.Cos(angle)) * Random.Range(minDistance, maxDistance);
			}

			// The height is forced to 0, so a preset point placed above the ground still spawns
			// its zombie on the ground.
			GameObject zombieObject = MonoInstance<FactoryController>.instance.create(ObjectType.ZOMBIE_L1, new Vector3(pos.x, 0, pos.z));
			if (zombieObject != null)
			{
				Zombie zombie = zombieObject.GetComponent<Zombie>();
				zombie.initBonus();
				presetZombies.Add(zombie);
			}
		}
	}

	public void reset()
	{
		clearAll();
		createPresets(lastPresetCountList);
	}
}
