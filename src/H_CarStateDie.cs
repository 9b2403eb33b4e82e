using UnityEngine;

/// <summary>
/// The car is wrecked: it skids to a stop, hanging zombies fly off, the collector stops counting
/// and the game is over (the controller then offers save me).
/// </summary>
public class H_CarStateDie : State<H_Car>
{
	private static H_CarStateDie instance;

	private const float DIE_DECELERATION = 60f;

	private H_CarStateDie()
	{
	}

	public static H_CarStateDie getInstance()
	{
		if (instance == null)
		{
			instance = new H_CarStateDie();
		}
		return instance;
	}

	public override void enter(H_Car owner)
	{
		owner.hasDie = true;
		owner.isHighSpeed = false;
		owner.isUpdateShakeTurn = false;
		owner.isLeftBtDown = false;
		owner.isRightBtDown = false;

		owner.hideHangedZombiesProgress();
		owner.throwZombies(owner.leftZombies, false);
		owner.throwZombies(owner.rightZombies, false);

		MonoInstance<AudioController>.instance.stop(AudioType.CAR_ENGINE);
		MonoInstance<AudioController>.instance.play(AudioType.CAR_COLLISION);
		MonoInstance<H_Collector>.instance.enabled = false;

		if (!MonoInstance<H_GameStateController>.instance.hasOver)
		{
			MonoInstance<H_GameStateController>.instance.onGameOver(false);
		}
	}

	public override void update(H_Car owner, float deltaTime)
	{
		if (H_Car.speed > 0f)
		{
			H_Car.speed = Mathf.Max(0f, H_Car.speed - DIE_DECELERATION * deltaTime);
			H_Car.speed_Z = H_Car.speed * owner.carRoot.forward.z;
			if (H_Car.speed <= 0f)
			{
				owner.setSpeedZero();
			}
		}
	}
}
