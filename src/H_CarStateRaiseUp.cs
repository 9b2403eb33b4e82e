using UnityEngine;

/// <summary>
/// A hard shake lifts the car on one side around the pivot at the zombie's side. The lift starts
/// at a speed that grows with shakePower (up to MAX_RAISE_SPEED degrees per second) and gravity
/// brings it down; a lift past FLIP_ANGLE turns the car over.
/// </summary>
public class H_CarStateRaiseUp : State<H_Car>
{
	private static H_CarStateRaiseUp instance;

	private const float POWER_TO_SPEED = 120f;
	private const float GRAVITY_ANGLE = 300f;
	private const float FLIP_ANGLE = 50f;

	private float angle;

	private H_CarStateRaiseUp()
	{
	}

	public static H_CarStateRaiseUp getInstance()
	{
		if (instance == null)
		{
			instance = new H_CarStateRaiseUp();
		}
		return instance;
	}

	public override void enter(H_Car owner)
	{
		angle = 0f;
		owner.angleSpeed = Mathf.Min(owner.shakePower * POWER_TO_SPEED, H_Car.MAX_RAISE_SPEED);
		owner.isUpdateShakeTurn = false;
		// 着地一侧的轮子不再弹
		owner.setWheelSpringState(!owner.isLeftRaise, false);
	}

	public override void exit(H_Car owner)
	{
		if (!owner.hasDie)
		{
			owner.shakeHelper.localRotation = Quaternion.identity;
			owner.setPivot(CarPivotType.MIDDLE);
		}
	}

	public override void update(H_Car owner, float deltaTime)
	{
		angle += owner.angleSpeed * deltaTime;
		owner.angleSpeed -= GRAVITY_ANGLE * deltaTime;

		if (angle >= FLIP_ANGLE)
		{
			owner.healthCollision = 0;
			H_UIPlaying.instance.refreshHealthProgress(0, 1);
			owner.hasDie = true;
			owner.shakeHelper.localEulerAngles = new Vector3(0f, 0f, owner.isLeftRaise ? -90f : 90f);
			owner.stateMachine.changeState(H_CarStateDie.getInstance());
			return;
		}

		if (angle <= 0f)
		{
			MonoInstance<AudioController>.instance.play(AudioType.CAR_COLLISION);
			owner.stateMachine.changeState(H_CarStateNormal.getInstance());
			return;
		}

		// 左侧抬起时绕z轴负向旋转
		owner.shakeHelper.localEulerAngles = new Vector3(0f, 0f, owner.isLeftRaise ? -angle : angle);
	}
}
