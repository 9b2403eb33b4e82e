using UnityEngine;

/// <summary>
/// A bonus zombie stands on the road and never jumps; running it over gives its bonus.
/// </summary>
public class H_ZombieStateBonusIdle : State<H_Zombie>
{
	private static H_ZombieStateBonusIdle instance;

	private H_ZombieStateBonusIdle()
	{
	}

	public static H_ZombieStateBonusIdle getInstance()
	{
		if (instance == null)
		{
			instance = new H_ZombieStateBonusIdle();
		}
		return instance;
	}

	public override void enter(H_Zombie owner)
	{
		owner.animCtrl.standIdle();
	}

	public override void update(H_Zombie owner, float deltaTime)
	{
		if (MonoInstance<H_Car>.instance.isPosInCar(owner.transform.position))
		{
			owner.stateMachine.changeState(H_ZombieStateCollisionCar.getInstance());
		}
	}
}
