using UnityEngine;

/// <summary>
/// A zombie clings to the car. Swerving hard away from its side (turning right for a zombie on the
/// left) for SWERVE_TIME shakes it off.
/// </summary>
public class H_ZombieStateCatchIdle : State<H_Zombie>
{
	private static H_ZombieStateCatchIdle instance;

	private const float SWERVE_FACTOR = 0.4f;
	private const float SWERVE_TIME = 0.25f;

	private H_ZombieStateCatchIdle()
	{
	}

	public static H_ZombieStateCatchIdle getInstance()
	{
		if (instance == null)
		{
			instance = new H_ZombieStateCatchIdle();
		}
		return instance;
	}

	public override void update(H_Zombie owner, float deltaTime)
	{
		if (!owner.animCtrl.isCurrentPlaying())
		{
			owner.animCtrl.catchIdle();
		}

		updateSwerve(owner, deltaTime);
	}

	/// <summary>
	/// Also run while the zombie shakes the car, as it still hangs on; true once it is thrown off.
	/// </summary>
	public static bool updateSwerve(H_Zombie owner, float deltaTime)
	{
		float steer = MonoInstance<H_Car>.instance.steerFactorQueue.smoothValue;
		bool isSwerveAway = owner.isInLeft ? steer > SWERVE_FACTOR : steer < -SWERVE_FACTOR;

		if (isSwerveAway && H_Car.speed > 0f)
		{
			owner.speedFlag += deltaTime;
			if (owner.speedFlag >= SWERVE_TIME)
			{
				owner.onThrow(false);
				return true;
			}
		}
		else
		{
			owner.speedFlag = Mathf.Max(0f, owner.speedFlag - deltaTime);
		}
		return false;
	}
}
