using UnityEngine;

/// <summary>
/// Scraped to death against a road block: the zombie drops off the car onto the road.
/// </summary>
public class H_ZombieStateRubDie : State<H_Zombie>
{
	private static H_ZombieStateRubDie instance;

	private H_ZombieStateRubDie()
	{
	}

	public static H_ZombieStateRubDie getInstance()
	{
		if (instance == null)
		{
			instance = new H_ZombieStateRubDie();
		}
		return instance;
	}

	public override void enter(H_Zombie owner)
	{
		float side = owner.isInLeft ? -1f : 1f;
		H_ZombieStateThrowDie.startFly(owner, new Vector3(side * 2f, 0f, -6f));
		owner.animCtrl.rubDie(owner.isInLeft);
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
