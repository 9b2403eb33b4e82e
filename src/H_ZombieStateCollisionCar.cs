using UnityEngine;

/// <summary>
/// The car ran into a zombie on the road: it is knocked away ahead and to the side and dies; a
/// bonus zombie drops its bonus.
/// </summary>
public class H_ZombieStateCollisionCar : State<H_Zombie>
{
	private static H_ZombieStateCollisionCar instance;

	private H_ZombieStateCollisionCar()
	{
	}

	public static H_ZombieStateCollisionCar getInstance()
	{
		if (instance == null)
		{
			instance = new H_ZombieStateCollisionCar();
		}
		return instance;
	}

	public override void enter(H_Zombie owner)
	{
		float side = owner.transform.position.x < MonoInstance<H_Car>.instance.carRoot.position.x ? -1f : 1f;
		H_ZombieStateThrowDie.startFly(owner, new Vector3(side * 5f, 0f, 12f));
		owner.animCtrl.collsionCar();
		H_ZombieStateThrowDie.onKilled(owner);
		MonoInstance<AudioController>.instance.play(AudioType.ZOMBIE_HIT);
	}

	public override void update(H_Zombie owner, float deltaTime)
	{
		if (H_ZombieStateThrowDie.updateFly(owner, deltaTime, H_ZombieStateThrowDie.FLY_TIME))
		{
			owner.createBloodDecal();
		}
	}
}
