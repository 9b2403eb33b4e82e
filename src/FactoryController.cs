/*
 * The pool keeps one free list and one used list per type, and getList creates each list the first
 * time it is asked for. create moves an object into the used list, and recycle moves it back to
 * the free list and deactivates it. Types with a life time also get an entry in three parallel
 * timed lists, and Update counts these down and recycles the objects when their time runs out.
 * reset recycles everything in use, while destroyAllType destroys a type's objects in both lists
 * and empties its timed entries.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pool of the scene's runtime objects by ObjectType, made from the prefabs in Resources/Prefabs:
/// create takes a recycled object or instantiates the prefab, recycle deactivates an object for
/// reuse. Explosions and blood decals recycle themselves after their life time.
/// </summary>
public class FactoryController : MonoInstance<FactoryController>
{
	public const string PREFAB_PATH = "Prefabs/";

	public float explosionLifeTime = 2.0f;
	public float bloodDecalLifeTime = 8.0f;

	private Dictionary<ObjectType, GameObject> prefabs = new Dictionary<ObjectType, GameObject>();
	/// <summary>
	/// These lists hold objects that are inactive and waiting for reuse.
	/// </summary>
	private Dictionary<ObjectType, List<GameObject>> freeObjects = new Dictionary<ObjectType, List<GameObject>>();
	/// <summary>
	/// These lists hold every object handed out by create and not yet recycled.
	/// </summary>
	private Dictionary<ObjectType, List<GameObject>> usedObjects = new Dictionary<ObjectType, List<GameObject>>();

	/// <summary>
	/// The three timed lists share indexes, so entry i of each belongs to the same object, and
	/// every removal must take it from all three.
	/// </summary>
	private List<GameObject> timedObjects = new List<GameObject>();
	private List<ObjectType> timedTypes = new List<ObjectType>();
	private List<float> timedRemainTimes = new List<float>();

	public GameObject create(ObjectType type)
	{
		GameObject obj = null;
		List<GameObject> free = getList(freeObjects, type);
		// objects destroyed elsewhere are dropped from the pool
		while (obj == null && free.Count > 0)
		{
			// A destroyed Unity object compares equal to null, so the loop keeps popping until it
			// finds a live object or the list is empty.
			obj = free[free.Count - 1];
			free.RemoveAt(free.Count - 1);
		}

		if (obj == null)
		{
			GameObject prefab = getPrefab(type);
			if (prefab == null)
			{
				Debug.LogError("no prefab for " + type);
				return null;
			}
			obj = Instantiate(prefab) as GameObject;
			// The prefab's name replaces the "(Clone)" name that Instantiate gives.
			obj.name = prefab.name;
		}

		obj.SetActive(true);
		getList(usedObjects, type).Add(obj);

		// Only explosions and blood decals have a positive life time. Their particle system is
		// played again because a reused object was deactivated when it was recycled.
		float lifeTime = getLifeTime(type);
		if (lifeTime > 0)
		{
			ParticleSystem particle = obj.GetComponent<ParticleSystem>();
			if (particle != null)
			{
				particle.Play();
			}
			timedObjects.Add(obj);
			timedTypes.Add(type);
			timedRemainTimes.Add(lifeTime);
		}
		return obj;
	}

	public GameObject create(ObjectType type, Vector3 position)
	{
		GameObject obj = create(type);
		if (obj != null)
		{
			obj.transform.position = position;
		}
		return obj;
	}

	public void destroyAllType(ObjectType type)
	{
		foreach (GameObject obj in getList(usedObjects, type))
		{
			if (obj != null)
			{
				Destroy(obj);
			}
		}
		foreach (GameObject obj in getList(freeObjects, type))
		{
			if (obj != null)
			{
				Destroy(obj);
			}
		}
		getList(usedObjects, type).Clear();
		getList(freeObjects, type).Clear();
		// Passing a null object removes every timed entry of this type.
		removeTimed(type, null);
	}

	private float getLifeTime(ObjectType type)
	{
		switch (type)
		{
		case ObjectType.PARTICLE_EXPLOSION:
			return explosionLifeTime;
		case ObjectType.PARTICLE_BLOOD_DECAL:
			return bloodDecalLifeTime;
		default:
			return 0;
		}
	}

	private static List<GameObject> getList(Dictionary<ObjectType, List<GameObject>> lists, ObjectType type)
	{
		List<GameObject> list;
		if (!lists.TryGetValue(type, out list))
		{
			list = new List<GameObject>();
			lists[type] = list;
		}
		return list;
	}

	private GameObject getPrefab(ObjectType type)
	{
		GameObject prefab;
		// A cached null is loaded again, so a failed load is retried on the next create.
		if (!prefabs.TryGetValue(type, out prefab) || prefab == null)
		{
			prefab = Resources.Load(PREFAB_PATH + getPrefabName(type), typeof(GameObject)) as GameObject;
			prefabs[type] = prefab;
		}
		return prefab;
	}

	public static string getPrefabName(ObjectType type)
	{
		switch (type)
		{
		case ObjectType.ZOMBIE_L1:
			return "Zombie_L1";
		case ObjectType.ZOMBIE_L2:
			return "Zombie_L2";
		case ObjectType.ZOMBIE_L3:
			return "Zombie_L3";
		case ObjectType.ROCKET:
			return "Rocket";
		case ObjectType.PARTICLE_EXPLOSION:
			return "ParticleExplosion";
		case ObjectType.PARTICLE_BLOOD_DECAL:
			return "ParticleBloodDecal";
		case ObjectType.HEALTH_PROGRESS:
			return "HealthProgress";
		case ObjectType.UI_BONUS_HINT:
			return "UIBonusHint";
		case ObjectType.HAND_GRENADE:
			return "HandGrenade";
		case ObjectType.LANDMINE:
			return "Landmine";
		default:
			// Any other type uses its enum name as the prefab name.
			return type.ToString();
		}
	}

	public void recycle(ObjectType type, GameObject obj)
	{
		if (obj == null)
			return;

		getList(usedObjects, type).Remove(obj);
		removeTimed(type, obj);

		List<GameObject> free = getList(freeObjects, type);
		// An object recycled twice is not added to the free list again.
		if (!free.Contains(obj))
		{
			obj.SetActive(false);
			free.Add(obj);
		}
	}

	private void removeTimed(ObjectType type, GameObject obj)
	{
		for (int i = timedObjects.Count - 1; i >= 0; i--)
		{
			if (timedTypes[i] == type && (obj == null || timedObjects[i] == obj))
			{
				timedObjects.RemoveAt(i);
				timedTypes.RemoveAt(i);
				timedRemainTimes.RemoveAt(i);
			}
		}
	}

	/// <summary>
	/// Recycles every object in use; the pool keeps them.
	/// </summary>
	public void reset()
	{
		// The keys and each list are copied first because recycle removes objects from the used
		// lists during the loop.
		foreach (ObjectType type in new List<ObjectType>(usedObjects.Keys))
		{
			foreach (GameObject obj in getList(usedObjects, type).ToArray())
			{
				recycle(type, obj);
			}
		}
	}

	private void Update()
	{
		// The loop runs backwards so that removals at index i, here or inside recycle through
		// removeTimed, leave the lower entries still to be visited in place.
		for (int i = timedObjects.Count - 1; i >= 0; i--)
		{
			timedRemainTimes[i] -= Time.deltaTime;
			if (timedObjects[i] == null)
			{
				timedObjects.RemoveAt(i);
				timedTypes.RemoveAt(i);
				timedRemainTimes.RemoveAt(i);
			}
			else if (timedRemainTimes[i] <= 0)
			{
				// For example, an explosion with a life time of 2.0 is recycled on the first frame
				// its remaining time reaches 0 or below.
				recycle(timedTypes[i], timedObjects[i]);
			}
		}
	}
}
