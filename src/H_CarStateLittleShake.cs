using UnityEngine;

public class H_CarStateLittleShake : State<H_Car>
{
	private static H_CarStateLittleShake instance;

	private H_CarStateLittleShake()
	{
	}

	public static H_CarStateLittleShake getInstance()
	{
		if (instance == null)
		{
			instance = new H_CarStateLittleShake();
		}
		return instance;
	}

	/// <summary>
	/// The car rocks toward the shaking zombie, which is on the side opposite isLeftRaise.
	/// </summary>
	public override void enter(H_Car owner)
	{
		owner.animCtrl.littleShake(!owner.isLeftRaise);
	}

	public override void update(H_Car owner, float deltaTime)
	{
		if (!owner.animCtrl.isCurrentPlaying())
		{
			owner.stateMachine.changeState(H_CarStateNormal.getInstance());
		}
	}
}
