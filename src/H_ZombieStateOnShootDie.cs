using UnityEngine;

/// <summary>
/// Shot dead: a standing zombie falls where it is, a hanging or jumping one falls off the car.
/// </summary>
public class H_ZombieStateOnShootDie : State<H_Zombie>
{
	private static H_ZombieStateOnShootDie instance;

	private H_ZombieStateOnShootDie()
	{
	}

	public static H_ZombieStateOnShootDie getInstance()
	{
		if (instance == null)
		{
			instance = new H_ZombieStateOnShootDie();
		}
		return instance;
	}

	public override void enter(H_Zombie owner)
	{
		if (owner.jumpTarget != null || owner.transform.parent != MonoInstance<H_ZombieCreator>.instance.transform)
		{
			float side = owner.isInLeft ? -1f : 1f;
			H_ZombieStateThrowDie.startFly(owner, new Vector3(side * 2f, 0f, -3f));
		}
		else
		{
			owner.hideHealthProgress();
			owner.hideAttackHint();
		}
		owner.animCtrl.shootDie();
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
