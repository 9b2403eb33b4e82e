using UnityEngine;

/// <summary>
/// At the car the zombie gets ready for selfExplodeTime seconds, then blows itself up.
/// </summary>
public class ZombieStateSelfExplode : State<Zombie>
{
	public override void enter(Zombie owner)
	{
		owner.isInMove = false;
		owner.timeRegulator.setTimePeriod(owner.selfExplodeTime);
		owner.timeRegulator.reset();
		owner.zombieAnim.selfExplode();
	}

	#region singleton
	private ZombieStateSelfExplode(){}
	private static ZombieStateSelfExplode instance;
	public static ZombieStateSelfExplode getInstance(){
		if(instance==null){
			instance=new ZombieStateSelfExplode();
		}
		return instance;
	}
	#endregion

	public override void update(Zombie owner, float deltaTime)
	{
		if (owner.timeRegulator.isReady(deltaTime))
		{
			owner.explode();
		}
	}
}
