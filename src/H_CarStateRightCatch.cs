/*
 * Plays animCtrl.zombieCatch(false) on entry, and once animCtrl no longer reports it playing,
 * returns the car to H_CarStateNormal. One shared instance is created lazily.
 */
using UnityEngine;

public class H_CarStateRightCatch : State<H_Car>
{
	private static H_CarStateRightCatch instance;

	private H_CarStateRightCatch()
	{
	}

	public static H_CarStateRightCatch getInstance()
	{
		if (instance == null)
		{
			instance = new H_CarStateRightCatch();
		}
		return instance;
	}

	public override void enter(H_Car owner)
	{
		owner.animCtrl.zombieCatch(false);
	}

	public override void update(H_Car owner, float deltaTime)
	{
		if (!owner.animCtrl.isCurrentPlaying())
		{
			owner.stateMachine.changeState(H_CarStateNormal.getInstance());
		}
	}
}
