using UnityEngine;

/// <summary>
/// At the end of the level the car rolls out to a stop while Update steers it straight.
/// </summary>
public class H_CarStateArrive : State<H_Car>
{
	private static H_CarStateArrive instance;

	private const float BRAKE_DECELERATION = 25f;

	private H_CarStateArrive()
	{
	}

	public static H_CarStateArrive getInstance()
	{
		if (instance == null)
		{
			instance = new H_CarStateArrive();
		}
		return instance;
	}

	public override void enter(H_Car owner)
	{
		owner.isUpdateShakeTurn = false;
		owner.isHighSpeed = false;
		owner.setPivot(CarPivotType.MIDDLE);
		owner.shakeHelper.localRotation = Quaternion.identity;
		MonoInstance<AudioController>.instance.play(AudioType.CAR_BRAKE);
	}

	public override void update(H_Car owner, float deltaTime)
	{
		if (H_Car.speed > 0f)
		{
			H_Car.speed = Mathf.Max(0f, H_Car.speed - BRAKE_DECELERATION * deltaTime);
			if (H_Car.speed <= 0f)
			{
				owner.setSpeedZero();
			}
		}
	}
}
