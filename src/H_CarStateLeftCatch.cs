/*
 * Plays animCtrl.zombieCatch(true) on entry, and once animCtrl no longer reports it playing,
 * returns the car to H_CarStateNormal. One shared instance is created lazily.
 */
using UnityEngine;

public class H_CarStateLeftCatch : State<H_Car>
{
	private static H_CarStateLeftCatch instance;

	private H_CarStateLeftCatch()
	{
	}

	public static H_CarStateLeftCatch getInstance()
	{
		if (instance == null)
		{
			instance = new H_CarStateLeftCatch();
		}
		return instance;
	}

	public override void enter(H_Car owner)
	{
		owner.animCtrl.zombieCatch(true);
	}

	public override void update(H_Car owner, float deltaTime)
	{
		if (!owner.animCtrl.isCurrentPlaying())
		{
			owner.stateMachine.changeState(H_CarStateNormal.getInstance());
		}
	}
}
