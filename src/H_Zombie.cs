/*
 * A pooled zombie enemy on the highway whose behaviour is run by a StateMachine of singleton
 * H_Zombie states. reset() prepares a zombie for reuse by loading stats, choosing a start state,
 * catch distance and material; shots, trigger contacts with road blocks or the car, and throws
 * then move it through hit, rub, catch and death states. Health loss is shown on a health bar
 * taken from the factory pool on demand and returned when the zombie dies or is recycled through
 * H_ZombieCreator.
 */
using System;
using UnityEngine;

public class H_Zombie : H_MovableObject
{
	private const int COLLIDE_DAMAGE=25;
	
	public int healthFlag;
	public float shakePowerStep=0.5f;
	public float shakePowerTotal;
	
	public int property_health=2;
	
	/// <summary>
	/// Bounds for the random z distance in front of the car at which a jump catch stops being
	/// allowed; one value is picked in reset().
	/// </summary>
	private Vector2 zOffsetCatchCarRange=new Vector2(20,30);
	private float zOffsetCatchCar;
	public Regulator timeRegulator=new Regulator(1.0f);
	
	public int type=0;
	public StateMachine<H_Zombie> stateMachine;
	
	public H_ZombieAnimation animCtrl;
	
	public float jumpSpeed;
	public float maxJumpDistance;
	public float distanceStartToCalcJump;
	public Transform carTransform;
	public bool willJump=true;
	// for catch idle
	public bool canRealCatch;
	public Vector3 startPos;
	public Vector3 direction;
	public float speedFlag;
	public bool isShakeOver;
	public Transform jumpTarget;
	/// <summary>
	/// When world z first drops below this value, the tutorial is told that a zombie has appeared.
	/// </summary>
	private float distanceToEvent=30;
	public bool isInLeft;
	
	public ParticleSystem bloodParticle;
	
	public bool isBonusZombie=false;
	public float probabilityBonus=0.5f;
	/// <summary>
	/// Chance and count range lists passed to onBonus; when stats come from the data store, reset()
	/// replaces them.
	/// </summary>
	public float[] bonusProbabilityList=new float[5]{0.5f,0.2f,0.1f,0.1f,0.1f};
	public Vector2[] bonusCountRangeList=new Vector2[5]{new Vector2(2,5),new Vector2(2,5),new Vector2(2,5),new Vector2(2,5),new Vector2(2,5)};
	
	public bool hasDie=false;
	public HealthProgress healthProgress;
	public float jumpFlyTime;
	public bool isSpeedUpThrow;
	public Vector3 targetThrowPos;
	public Quaternion targetThrowRotation;
	
	public SkinnedMeshRenderer skinRenders;
	public GameObject attackHint;
	
	
	private bool hasEnterDistance=false;
	
	public Material[] mats;
	
	public Vector3 jumpStartPos;
	
	private void Awake()
	{
		stateMachine=new StateMachine<H_Zombie>(this);
	}

	/// <summary>
	/// A catch is allowed only if the car is not at high speed, the zombie is at least range.x-5
	/// ahead of the car in z, and it is closer than zOffsetCatchCar.
	/// </summary>
	public bool canJumpCatch()
	{
		if(MonoInstance<H_Car>.instance.isHighSpeed)
		{
			return false;
		}
		
		float offset=transform.position.z-carTransform.position.z;
		// With the default range and zOffsetCatchCar=24, an offset of 18 passes, while 14 or 26
		// fails.
		if(offset < zOffsetCatchCarRange.x-5)
		{
			return false;
		}
		
		if(offset >= zOffsetCatchCar)
		{
			return false;
		}
		

		Vector3 dis=transform.position-carTransform.position;
		// The zombie must also be at least 1.5 units out to its own side of the car.
		if(isInLeft)
		{
			if(dis.x>-1.5f)
			{
				return false;
			}
		}
		else
		{
			if(dis.x<1.5f)
			{
				return false;
			}
		}

		// canRealCatch is set only on success and is not cleared here.
		canRealCatch=true;
		return true;
	}
	
	public void createBloodDecal()
	{
		if(GameQuality.qualityLevel!=QualityLevel.LOW)
		{
			// Blood decals are skipped at LOW quality; the decal is placed just above the ground
			// at the zombie's x and z.
			MonoInstance<FactoryController>.instance.create(ObjectType.PARTICLE_BLOOD_DECAL,
			                                                new Vector3(transform.position.x,0.1f,transform.position.z));
		}
	}
	
	public void doShake()
	{
		// A shake is only started from the catch idle state; in any other state the call does
		// nothing.
		if(stateMachine.isInState(H_ZombieStateCatchIdle.getInstance()))
		{
			stateMachine.changeState(H_ZombieStateShake.getInstance());
		}
	}
	
	public void fixFaceDirection()
	{
		if(isBonusZombie)
		{
			// Bonus zombies face a random direction; the others face the car side, with +90 on the
			// left and -90 on the right.
			transform.eulerAngles=new Vector3(0,UnityEngine.Random.Range(0f,360f),0);
		}
		else if(isInLeft)
		{
			transform.eulerAngles=new Vector3(0, 90, 0);
		}
		else
		{
			transform.eulerAngles=new Vector3(0, -90, 0);
		}
	}
	
	public void hideAttackHint()
	{
		if(attackHint!=null)
		{
			attackHint.SetActiveRecursively(false);
		}
	}
	
	public void hideHealthProgress()
	{
		if(healthProgress!=null)
		{
			// The bar goes back to the pool, and its target is cleared so it stops following this
			// zombie.
			MonoInstance<FactoryController>.instance.recycle(ObjectType.HEALTH_PROGRESS,healthProgress.gameObject);
			healthProgress.target=null;
			healthProgress=null;
		}
	}
	
	public void onCarCollideThrow()
	{
		if(!hasDie)
		{
			stateMachine.changeState(H_ZombieStateCarCollideThrowDie.getInstance());
		}
	}
	
	public void onInternalKilled()
	{
		// A bonus can drop only if the last throw was a speed-up throw; reset() sets that flag to
		// true.
		if(isSpeedUpThrow)
		{
			if(MathHelper.isProbabilityTrue(probabilityBonus))
			{
				Vector3 pos=transform.position+Vector3.up*1.5f;
				MonoInstance<H_GameStateController>.instance.onBonus(pos,bonusProbabilityList,bonusCountRangeList);
			}
		}
		
		hideHealthProgress();
	}
	
	
	public override void onMoveOver()
	{
		hideHealthProgress();
		// Unlike recycleZombie, this hands the zombie back without moving it under the creator's
		// transform.
		MonoInstance<H_ZombieCreator>.instance.recycle(this);
	}
	
	public void onShoot(int damage)
	{
		if(!hasDie)
		{
			// Health may go below zero; any value of 0 or less leads to the shot-death state, and
			// otherwise only standing or bonus-idle zombies react with the hit state.
			healthFlag-=damage;
			updateHealthView();
			
			if(healthFlag <= 0)
			{
				stateMachine.changeState(H_ZombieStateOnShootDie.getInstance());
			}
			else if(stateMachine.isInState(H_ZombieStateStand.getInstance()) || stateMachine.isInState(H_ZombieStateBonusIdle.getInstance()))
			{
				stateMachine.changeState(H_ZombieStateOnShoot.getInstance());
			}
			
			MonoInstance<AudioController>.instance.play(AudioType.ZOMBIE_HIT);
		}
	}
	
	public void onThrow(bool _isSpeedUpThrow)
	{
		isSpeedUpThrow=_isSpeedUpThrow;
		if(!hasDie)
		{
			stateMachine.changeState(H_ZombieStateThrowDie.getInstance());
		}
	}
	
	private void OnTriggerEnter(Collider other)
	{
		if(!hasDie)
		{
			if(other.gameObject.layer==LayerMask.NameToLayer("H_RoadBlock"))
			{
				if(!isBonusZombie)
				{
					// Road block hits count only for non-bonus zombies that are not parented under
					// the creator and are not already rubbing, so a contact is not counted twice.
					if(transform.parent != MonoInstance<H_ZombieCreator>.instance.transform)
					{
						if(!stateMachine.isInState(H_ZombieStateRub.getInstance()))
						{
							// The car's damage value is used as the damage from the road block
							// contact.
							healthFlag-=MonoInstance<H_Car>.instance.property_damage;
							if(healthFlag <= 0)
							{
								stateMachine.changeState(H_ZombieStateRubDie.getInstance());
							}
							else
							{
								stateMachine.changeState(H_ZombieStateRub.getInstance());
								MonoInstance<AudioController>.instance.play(AudioType.ZOMBIE_HIT);
							}
							
							updateHealthView();
						}
					}
				}
			}
			else if(other.gameObject.layer==LayerMask.NameToLayer("H_Car"))
			{
				// Car contact only has an effect when the zombie is standing or in bonus idle.
				if(stateMachine.isInState(H_ZombieStateStand.getInstance()) || stateMachine.isInState(H_ZombieStateBonusIdle.getInstance()))
				{
					stateMachine.changeState(H_ZombieStateCollisionCar.getInstance());
				}
			}
		}
	}
	
	public void playHitBlood()
	{
		if(bloodParticle!=null)
		{
			bloodParticle.Play();
		}
	}
	
	public void recycleZombie()
	{
		hideHealthProgress();
		// Parenting it back under the creator keeps pooled zombies together and keeps
		// OnTriggerEnter's parent check valid.
		transform.parent=MonoInstance<H_ZombieCreator>.instance.transform;
		MonoInstance<H_ZombieCreator>.instance.recycle(this);
	}
	
	public void reset()
	{
		if (GameController.isPropertyGetFromDataStore)
		{
			// In endless mode the stats also depend on the current endless stage.
			H_ZombieProperty zp;
			if(!MonoInstance<H_GameStateController>.instance.isEndless)
			{
				zp=H_Data.getZombieProperty(type);
			}
			else
			{
				zp=H_Data.getZombieProperty(type, MonoInstance<H_GameStateController>.instance.endlessStage);
			}
			
			property_health=zp.health;
			shakePowerStep=zp.shakePowerStep;
			probabilityBonus=zp.probabilityBonus;
			bonusProbabilityList=zp.bonusProbabilityList;
			bonusCountRangeList=zp.bonusCountRangeList;
		}
		

		carTransform=MonoInstance<H_Car>.instance.carRoot;
		willJump=true;
		
		if(isBonusZombie)
		{
			willJump=false;
		}
		
		isMoving=true;
		startPos=transform.position;
		// Health is set after the stats are loaded, so a reused zombie starts with the new full
		// value.
		healthFlag=property_health;
		shakePowerTotal=0;
		speed=0;
		hasDie=false;
		
		fixFaceDirection();

		animCtrl.reset();
		
		if(isBonusZombie)
		{
			stateMachine.initState(H_ZombieStateBonusIdle.getInstance());
		}
		else
		{
			stateMachine.initState(H_ZombieStateStand.getInstance());
			
			if(attackHint!=null)
			{
				attackHint.animation.Play();
			}
		}
		hasEnterDistance=false;

		isSpeedUpThrow=true;
		
		skinRenders.enabled=true;
		
		// A new catch distance between 20 and 30 is picked on each reuse.
		zOffsetCatchCar=UnityEngine.Random.Range(zOffsetCatchCarRange.x,zOffsetCatchCarRange.y);
		
		if(mats != null && mats.Length>0)
		{
			// A random material from mats is chosen when the list has any entries.
			skinRenders.sharedMaterial=mats[UnityEngine.Random.Range(0,mats.Length)];
		}
	}
	
	public void setPos(Vector3 pos)
	{
		transform.position=pos;
	}
	
	private void Update()
	{
		base.Update();
		stateMachine.update(Time.deltaTime);
		
		// The tutorial is told once per reuse, because reset() clears hasEnterDistance.
		if(!hasEnterDistance)
		{
			if(transform.position.z < distanceToEvent)
			{
				hasEnterDistance=true;
				MonoInstance<TutorialController>.instance.onHighwayAppearBonusZombie(transform);
			}
		}
	}
	
	private float lastUpdateSpeedTime;
	public void updateHealthView()
	{
		if(!isBonusZombie)
		{
			if(!MonoInstance<H_Car>.instance.hasDie)
			{
				if(healthProgress==null)
				{
					// The bar is created the first time damage shows; it is never created for
					// bonus zombies or once the car has died.
					healthProgress=MonoInstance<FactoryController>.instance.create(ObjectType.HEALTH_PROGRESS).GetComponent<HealthProgress>();
					healthProgress.target=transform;
					healthProgress.upOffset=2*transform.localScale.y;
				}
				
				healthProgress.updateProgress(healthFlag,property_health);
			}
		}
	}
}
