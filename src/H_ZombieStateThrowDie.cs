using UnityEngine;

/// <summary>
/// Thrown off the car (by a speed-up, a hard swerve, arrival or the car's death): the zombie
/// flies outward onto the road, dies there and is left behind.
/// </summary>
public class H_ZombieStateThrowDie : State<H_Zombie>
{
	private static H_ZombieStateThrowDie instance;

	public const float FLY_TIME = 0.6f;
	private const float FLY_HEIGHT = 2f;

	private H_ZombieStateThrowDie()
	{
	}

	public static H_ZombieStateThrowDie getInstance()
	{
		if (instance == null)
		{
			instance = new H_ZombieStateThrowDie();
		}
		return instance;
	}

	/// <summary>
	/// Leaves the car (or the jump toward it) and starts a flight to the spot offset from here; the
	/// flight lands on the road lying along its direction.
	/// </summary>
	public static void startFly(H_Zombie owner, Vector3 offset)
	{
		MonoInstance<H_Car>.instance.detachZombieFromHang(owner);
		owner.jumpTarget = null;
		owner.hideHealthProgress();
		owner.hideAttackHint();

		owner.transform.parent = MonoInstance<H_ZombieCreator>.instance.transform;
		owner.isMoving = false;
		owner.jumpFlyTime = 0f;
		owner.jumpStartPos = owner.transform.position;
		owner.targetThrowPos = owner.jumpStartPos + offset;
		owner.targetThrowPos.y = 0f;

		Vector3 flat = new Vector3(offset.x, 0f, offset.z);
		if (flat.sqrMagnitude < 0.01f)
		{
			flat = Vector3.forward;
		}
		owner.targetThrowRotation = Quaternion.LookRotation(flat);
	}

	/// <summary>
	/// The start and landing points pass back with the road while the zombie flies; true on the
	/// frame it lands, from then on it passes back with the road itself.
	/// </summary>
	public static bool updateFly(H_Zombie owner, float deltaTime, float flyTime)
	{
		if (owner.isMoving)
		{
			return false;
		}

		float backward = H_Car.speed_Z * deltaTime;
		owner.jumpStartPos.z -= backward;
		owner.targetThrowPos.z -= backward;

		owner.jumpFlyTime += deltaTime;
		float t = Mathf.Clamp01(owner.jumpFlyTime / flyTime);

		owner.transform.position = Vector3.Lerp(owner.jumpStartPos, owner.targetThrowPos, t) + Vector3.up * FLY_HEIGHT * Mathf.Sin(t * Mathf.PI);
		owner.transform.rotation = Quaternion.Slerp(owner.transform.rotation, owner.targetThrowRotation, t);

		if (t >= 1f)
		{
			owner.isMoving = true;
			owner.speed = 0f;
			return true;
		}
		return false;
	}

	/// <summary>
	/// A dead zombie counts once for the collector and may drop its bonus.
	/// </summary>
	public static void onKilled(H_Zombie owner)
	{
		owner.hasDie = true;
		owner.playHitBlood();
		owner.onInternalKilled();
		MonoInstance<H_Collector>.instance.onZombieKilled();
	}

	public override void enter(H_Zombie owner)
	{
		float side = owner.isInLeft ? -1f : 1f;
		startFly(owner, new Vector3(side * 6f, 0f, -4f));
		owner.animCtrl.throwDie();
		onKilled(owner);
	}

	public override void update(H_Zombie owner, float deltaTime)
	{
		if (updateFly(owner, deltaTime, FLY_TIME))
		{
			owner.createBloodDecal();
		}
	}
}
