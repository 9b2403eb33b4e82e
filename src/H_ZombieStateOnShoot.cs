/*
 * Plays the hit animation and blood on a struck zombie, and when that animation ends sends it back
 * to bonus idle or to standing. A zombie hit mid-jump toward the car is dropped back to the road
 * first.
 */
using UnityEngine;

/// <summary>
/// A zombie on the road staggers from a hit, then goes back to standing.
/// </summary>
public class H_ZombieStateOnShoot : State<H_Zombie>
{
	private static H_ZombieStateOnShoot instance;

	private H_ZombieStateOnShoot()
	{
	}

	public static H_ZombieStateOnShoot getInstance()
	{
		if (instance == null)
		{
			instance = new H_ZombieStateOnShoot();
		}
		return instance;
	}

	public override void enter(H_Zombie owner)
	{
		// 跳车途中被击中则掉回路面
		if (owner.jumpTarget != null)
		{
			MonoInstance<H_Car>.instance.detachZombieFromHang(owner);
			// With jumpTarget cleared and isMoving set, the stand state no longer runs the jump
			// and the zombie passes back with the road.
			owner.jumpTarget = null;
			owner.isMoving = true;
			// Keeps x and z but sets y to 0, taking it off the jump arc and onto the road surface.
			owner.transform.position = new Vector3(owner.transform.position.x, 0f, owner.transform.position.z);
		}
		owner.animCtrl.getBullet();
		owner.playHitBlood();
	}

	public override void update(H_Zombie owner, float deltaTime)
	{
		if (!owner.animCtrl.isCurrentPlaying())
		{
			if (owner.isBonusZombie)
			{
				owner.stateMachine.changeState(H_ZombieStateBonusIdle.getInstance());
			}
			else
			{
				owner.stateMachine.changeState(H_ZombieStateStand.getInstance());
			}
		}
	}
}
