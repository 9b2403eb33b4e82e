using UnityEngine;

/// <summary>
/// The car hit a road block head on: the hanging zombie is flung forward over the hood and dies.
/// </summary>
public class H_ZombieStateCarCollideThrowDie : State<H_Zombie>
{
	private static H_ZombieStateCarCollideThrowDie instance;

	private H_ZombieStateCarCollideThrowDie()
	{
	}

	public static H_ZombieStateCarCollideThrowDie getInstance()
	{
		if (instance == null)
		{
			instance = new H_ZombieStateCarCollideThrowDie();
		}
		return instance;
	}

	public override void enter(H_Zombie owner)
	{
		float side = owner.isInLeft ? -1f : 1f;
		H_ZombieStateThrowDie.startFly(owner, new Vector3(side * 3f, 0f, 10f));
		owner.animCtrl.throwDie();
		H_ZombieStateThrowDie.onKilled(owner);
	}

	public override void update(H_Zombie owner, float deltaTime)
	{
		if (H_ZombieStateThrowDie.updateFly(owner, deltaTime, H_ZombieStateThrowDie.FLY_TIME))
		{
			owner.createBloodDecal();
		}
	}
}
