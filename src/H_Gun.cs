using UnityEngine;

/// <summary>
/// The car's gun. Once started (with a full collector, which it empties) it fires for shootTime,
/// a shot every shootInterval at the zombies hanging on the car first, then at the nearest living
/// zombie ahead within range.
/// </summary>
public class H_Gun : MonoInstance<H_Gun>
{
	public Transform gunTransform;
	public int damage = 1;
	public float shootTime = 4f;
	public float shootInterval = 0.15f;
	public float range = 80f;

	public bool isShooting;

	private float timeFlag;
	private Regulator shootRegulator;

	public void reset()
	{
		isShooting = false;
		timeFlag = 0f;
	}

	public void startShoot()
	{
		MonoInstance<H_Collector>.instance.useAmmo();

		if (shootRegulator == null)
		{
			shootRegulator = new Regulator(shootInterval);
		}
		shootRegulator.forceReady();

		isShooting = true;
		timeFlag = 0f;
	}

	private void Update()
	{
		if (!isShooting)
		{
			return;
		}

		float deltaTime = Time.deltaTime;
		timeFlag += deltaTime;
		if (timeFlag > shootTime)
		{
			isShooting = false;
			return;
		}

		if (shootRegulator.isReady(deltaTime))
		{
			H_Zombie target = findTarget();
			if (target != null)
			{
				if (gunTransform != null)
				{
					gunTransform.LookAt(target.transform.position + Vector3.up);
				}
				target.onShoot(damage);
			}
		}
	}

	private H_Zombie findTarget()
	{
		H_Car car = MonoInstance<H_Car>.instance;
		foreach (H_Zombie zombie in car.leftZombies)
		{
			if (zombie != null && !zombie.hasDie)
			{
				return zombie;
			}
		}
		foreach (H_Zombie zombie in car.rightZombies)
		{
			if (zombie != null && !zombie.hasDie)
			{
				return zombie;
			}
		}

		H_Zombie nearest = null;
		float nearestZ = range;
		foreach (H_Zombie zombie in MonoInstance<H_ZombieCreator>.instance.zombieList)
		{
			float z = zombie.transform.position.z - car.carRoot.position.z;
			if (!zombie.hasDie && z > 0f && z < nearestZ)
			{
				nearest = zombie;
				nearestZ = z;
			}
		}
		return nearest;
	}
}
