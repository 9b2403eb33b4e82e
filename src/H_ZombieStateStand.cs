using UnityEngine;

/// <summary>
/// A zombie stands at the roadside as the road passes. When the car comes within its catch range
/// it jumps at a free hang point on its side and clings there; a car driving into it knocks it
/// away.
/// </summary>
public class H_ZombieStateStand : State<H_Zombie>
{
	private static H_ZombieStateStand instance;

	private const float DEFAULT_JUMP_TIME = 0.5f;
	private const float MIN_JUMP_TIME = 0.2f;
	private const float JUMP_HEIGHT = 1.5f;

	private H_ZombieStateStand()
	{
	}

	public static H_ZombieStateStand getInstance()
	{
		if (instance == null)
		{
			instance = new H_ZombieStateStand();
		}
		return instance;
	}

	public override void enter(H_Zombie owner)
	{
		owner.jumpTarget = null;
		owner.isMoving = true;
		owner.animCtrl.standIdle();
	}

	public override void update(H_Zombie owner, float deltaTime)
	{
		H_Car car = MonoInstance<H_Car>.instance;

		if (owner.jumpTarget != null)
		{
			updateJump(owner, car, deltaTime);
			return;
		}

		if (car.isPosInCar(owner.transform.position))
		{
			owner.stateMachine.changeState(H_ZombieStateCollisionCar.getInstance());
			return;
		}

		if (owner.willJump && !car.hasDie && !car.hasArrived && owner.canJumpCatch())
		{
			float sideDistance = Mathf.Abs(owner.transform.position.x - owner.carTransform.position.x);
			if (owner.maxJumpDistance <= 0f || sideDistance <= owner.maxJumpDistance)
			{
				Transform hang = car.getZombieHang(owner.isInLeft, owner);
				if (hang != null)
				{
					owner.jumpTarget = hang;
					owner.jumpStartPos = owner.transform.position;
					owner.jumpFlyTime = 0f;
					owner.isMoving = false;
					owner.animCtrl.jump();
				}
			}
		}
	}

	/// <summary>
	/// The jump follows the hang point as the car steers, in an arc of JUMP_HEIGHT.
	/// </summary>
	private void updateJump(H_Zombie owner, H_Car car, float deltaTime)
	{
		owner.jumpFlyTime += deltaTime;

		Vector3 target = owner.jumpTarget.position;
		float flyTime = DEFAULT_JUMP_TIME;
		if (owner.jumpSpeed > 0f)
		{
			flyTime = Mathf.Max(MIN_JUMP_TIME, Vector3.Distance(owner.jumpStartPos, target) / owner.jumpSpeed);
		}
		float t = Mathf.Clamp01(owner.jumpFlyTime / flyTime);

		owner.transform.position = Vector3.Lerp(owner.jumpStartPos, target, t) + Vector3.up * JUMP_HEIGHT * Mathf.Sin(t * Mathf.PI);

		if (t >= 1f)
		{
			owner.transform.parent = owner.jumpTarget;
			owner.transform.localPosition = Vector3.zero;
			owner.transform.localRotation = Quaternion.identity;
			owner.animCtrl.catchCar();
			owner.speedFlag = 0f;
			owner.stateMachine.changeState(H_ZombieStateCatchIdle.getInstance());
			car.onCatch(owner.isInLeft);
		}
	}
}
