using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The living wave zombies of the scene (bonus zombies are not listed), as the radar, the weapons
/// and the waves look them up.
/// </summary>
public class ZombieListGetter : MonoInstance<ZombieListGetter>
{
	public List<Zombie> currentZombies = new List<Zombie>();

	public void add(Zombie zombie)
	{
		if (!currentZombies.Contains(zombie))
		{
			currentZombies.Add(zombie);
		}
	}

	/// <summary>
	/// A copy, so zombies may die or come while the caller walks it.
	/// </summary>
	public List<Zombie> getAllZombies()
	{
		return new List<Zombie>(currentZombies);
	}

	/// <summary>
	/// Zombies within range metres of the car.
	/// </summary>
	public List<Zombie> getRangeZombies(float range)
	{
		List<Zombie> zombies = new List<Zombie>();
		float sqrRange = range * range;
		foreach (Zombie zombie in currentZombies)
		{
			if (zombie.getPos().sqrMagnitude <= sqrRange)
			{
				zombies.Add(zombie);
			}
		}
		return zombies;
	}

	public void remove(Zombie zombie)
	{
		currentZombies.Remove(zombie);
	}

	public void reset()
	{
		currentZombies.Clear();
	}
}
