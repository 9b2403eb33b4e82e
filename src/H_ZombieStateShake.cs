using UnityEngine;

/// <summary>
/// A hanging zombie shakes the car; shortly into the shake the car rocks or is raised on the
/// other side.
/// </summary>
public class H_ZombieStateShake : State<H_Zombie>
{
	private static H_ZombieStateShake instance;

	private H_ZombieStateShake()
	{
	}

	public static H_ZombieStateShake getInstance()
	{
		if (instance == null)
		{
			instance = new H_ZombieStateShake();
		}
		return instance;
	}

	private const float SHAKE_CAR_TIME = 0.3f;

	public override void enter(H_Zombie owner)
	{
		owner.animCtrl.shake();
		owner.isShakeOver = false;
	}

	public override void update(H_Zombie owner, float deltaTime)
	{
		if (H_ZombieStateCatchIdle.updateSwerve(owner, deltaTime))
		{
			return;
		}

		if (!owner.isShakeOver)
		{
			if (owner.stateMachine.timeInState >= SHAKE_CAR_TIME)
			{
				owner.isShakeOver = true;
				// 同侧僵尸一起摇时车只响应一次
				H_Car car = MonoInstance<H_Car>.instance;
				if (!car.stateMachine.isInState(H_CarStateRaiseUp.getInstance()) && !car.stateMachine.isInState(H_CarStateLittleShake.getInstance()))
				{
					car.onShake(owner.isInLeft);
				}
			}
		}
		else if (!owner.animCtrl.isCurrentPlaying())
		{
			owner.stateMachine.changeState(H_ZombieStateCatchIdle.getInstance());
		}
	}
}
