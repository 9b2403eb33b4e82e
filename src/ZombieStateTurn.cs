/*
 * One shared instance serves all turning zombies, and the time spent turning is read from each
 * zombie's stateMachine. The turn therefore ends after TURN_TIME whatever angle is still left.
 */
using UnityEngine;

/// <summary>
/// The zombie stands and turns toward its next path point for TURN_TIME, then walks on.
/// </summary>
public class ZombieStateTurn : State<Zombie>
{
	public const float TURN_TIME = 0.3f;

	public override void enter(Zombie owner)
	{
		owner.isInMove = false;
	}

	#region singleton
	private ZombieStateTurn(){}
	private static ZombieStateTurn instance;
	public static ZombieStateTurn getInstance(){
		if(instance==null){
			instance=new ZombieStateTurn();
		}
		return instance;
	}
	#endregion

	public override void update(Zombie owner, float deltaTime)
	{
		Vector3 toTarget = owner.pathHelper.targetPos - owner.getPos();
		toTarget.y = 0;
		if (toTarget.sqrMagnitude > 0.0001f)
		{
			// The factor is twice deltaTime/TURN_TIME; for example, at 60 fps it is 0.0167/0.3*2 ≈
			// 0.11, so each frame covers about 11% of the remaining angle.
			owner.transform.rotation = Quaternion.Slerp(owner.transform.rotation, Quaternion.LookRotation(toTarget),
				Mathf.Clamp01(deltaTime / TURN_TIME * 2));
		}

		if (owner.stateMachine.timeInState + deltaTime >= TURN_TIME)
		{
			owner.stateMachine.changeState(ZombieStateWalk.getInstance());
		}
	}
}
