/*
 * A single shared instance serves every attacking zombie, so the timer and all other per-zombie
 * state live on the Zombie. The swing in enter only animates and deals no damage; damage to the
 * Car comes only from update when the timer is ready.
 */
using UnityEngine;

/// <summary>
/// At its place by the car the zombie faces the car and hits it every property_attackRate seconds.
/// </summary>
public class ZombieStateAttack : State<Zombie>
{
	public override void enter(Zombie owner)
	{
		owner.isInMove = false;
		Vector3 toCar = -owner.getPos();
		// getPos() is measured from the car, so its negation points at the car. A near-zero vector
		// is skipped because LookRotation cannot face a zero direction.
		if (toCar.sqrMagnitude > 0.0001f)
		{
			owner.transform.rotation = Quaternion.LookRotation(toCar);
		}
		owner.timeRegulator.setTimePeriod(owner.property_attackRate);
		owner.timeRegulator.reset();
		owner.zombieAnim.attack();
		MonoInstance<TutorialController>.instance.onGunnerZombieNear(owner);
	}

	#region singleton
	private ZombieStateAttack(){}
	private static ZombieStateAttack instance;
	public static ZombieStateAttack getInstance(){
		if(instance==null){
			instance=new ZombieStateAttack();
		}
		return instance;
	}
	#endregion

	public override void update(Zombie owner, float deltaTime)
	{
		if (owner.timeRegulator.isReady(deltaTime))
		{
			owner.zombieAnim.attack();
			MonoInstance<Car>.instance.onAttacked(owner.property_damage, owner.creator.toCarDirection);
			MonoInstance<AudioController>.instance.play(AudioType.ZOMBIE_HIT);
		}
	}
}
