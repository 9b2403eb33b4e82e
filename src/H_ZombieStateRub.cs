using UnityEngine;

/// <summary>
/// A hanging zombie scraped along a road block but still alive.
/// </summary>
public class H_ZombieStateRub : State<H_Zombie>
{
	private static H_ZombieStateRub instance;

	private H_ZombieStateRub()
	{
	}

	public static H_ZombieStateRub getInstance()
	{
		if (instance == null)
		{
			instance = new H_ZombieStateRub();
		}
		return instance;
	}

	public override void enter(H_Zombie owner)
	{
		owner.animCtrl.rub(owner.isInLeft);
		owner.playHitBlood();
	}

	public override void update(H_Zombie owner, float deltaTime)
	{
		if (!owner.animCtrl.isCurrentPlaying())
		{
			owner.stateMachine.changeState(H_ZombieStateCatchIdle.getInstance());
		}
	}
}
