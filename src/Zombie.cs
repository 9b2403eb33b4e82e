using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A gunner zombie: it walks its creator's path to a place at the car (ZombieStateWalk, Turn) and
/// attacks the car there (ZombieStateAttack); a level 1 zombie without a place, or angry, blows
/// itself up at the car (ZombieStateSelfExplode). Hits take its health; a hurt zombie turns angry
/// and runs, and at no health it dies, tells EventManager and is recycled after its death clip.
/// Bonus zombies (PresetObjectController) stand still and drop bonuses.
/// </summary>
public class Zombie : CollideObject
{
	public ObjectType type = ObjectType.ZOMBIE_L1;

	/// <summary>
	/// Sub type of the level 1 zombie: 0 common, 1 female, 2 fat.
	/// </summary>
	public int subType = 0;

	public ZombieCreator creator;
	public StateMachine<Zombie> stateMachine;
	public ZombieAnimation zombieAnim;
	public ZombiePathHelper pathHelper = new ZombiePathHelper();
	public Regulator timeRegulator = new Regulator();
	public Regulator timeRegulator2 = new Regulator();

	public float property_health = 8;
	public float property_speed = 1.2f;
	public float property_damage = 5;
	public float property_attackRate = 1.5f;
	public float property_explodeDamage = 30;
	public float probabilitySelfExplode = 0.1f;
	public float probabilityBonus = 0.15f;

	/// <summary>
	/// Chance and count range of each bonus, indexed by BonusType (the ammo range is a share of the
	/// great weapon's ammo).
	/// </summary>
	public float[] bonusProbabilityList = new float[] { 0.8f, 0.1f, 0.1f, 0.1f, 0.2f };
	public Vector2[] bonusCountRangeList = new Vector2[] { new Vector2(20, 60), new Vector2(1, 1), new Vector2(1, 1), new Vector2(1, 1), new Vector2(0.1f, 0.2f) };

	/// <summary>
	/// Health and speed factors of the sub types, indexed by subType.
	/// </summary>
	public float[] subHealthFactors = new float[] { 1.0f, 0.8f, 1.8f };
	public float[] subSpeedFactors = new float[] { 1.0f, 1.3f, 0.7f };

	/// <summary>
	/// Share of health below which a hurt zombie turns angry.
	/// </summary>
	public float angryHealthRate = 0.5f;
	public float dieTime = 2.0f;
	public float selfExplodeTime = 1.0f;

	public float healthFlag;
	public float maxHealth;
	public float speed;
	public Vector3 direction;
	public bool isInMove = false;
	public bool hasArriveCar = false;
	public bool hasAngry = false;
	public bool hasDie = false;
	public bool willSelfExplode = false;
	public bool isSelfExplode = false;
	public bool isOccupyCarPos = false;
	public bool isBonusZombie = false;
	public bool isVisible = true;
	public int carPosIndex = -1;
	public float controlTimeFlag = 0;
	public HealthProgress healthProgress;

	private float originSpeed;
	private float dieTimeFlag;

	private void Awake()
	{
		stateMachine = new StateMachine<Zombie>(this);
		originSpeed = property_speed;
		if (zombieAnim == null)
		{
			zombieAnim = GetComponent<ZombieAnimation>();
		}
	}

	/// <summary>
	/// Hits after death and on bonus zombies that are gone do nothing. The weapon has set dieType.
	/// </summary>
	private void damage(float value)
	{
		if (hasDie)
			return;

		healthFlag -= value;
		MonoInstance<TutorialController>.instance.onGunnerZombieHit(this);

		if (healthFlag <= 0)
		{
			healthFlag = 0;
			die();
			return;
		}

		updateHealthView();
		if (!hasAngry && !isBonusZombie && healthFlag < maxHealth * angryHealthRate)
		{
			hasAngry = true;
			// a short turn, then the walk goes on at the angry speed
			if (isInMove)
			{
				stateMachine.changeState(ZombieStateTurn.getInstance());
			}
		}
	}

	/// <summary>
	/// The death is counted (ZombieListGetter, EventManager) before the task, bonus and tutorial
	/// hooks run.
	/// </summary>
	private void die()
	{
		hasDie = true;
		isInMove = false;
		dieTimeFlag = 0;
		releaseCarPos();
		hideHealthProgress();
		if (collider != null)
		{
			collider.enabled = false;
		}
		MonoInstance<ZombieListGetter>.instance.remove(this);
		EventManager.sendZombieDieEvent(this);

		if (zombieAnim != null)
		{
			zombieAnim.die();
		}

		if (!isSelfExplode)
		{
			createBloodDecal();
			MonoInstance<TaskSystem>.instance.onZombieDie(dieType, isBonusZombie);

			GameStateController owner = MonoInstance<GameStateController>.instance;
			if ((isBonusZombie || MathHelper.isProbabilityTrue(probabilityBonus)) && owner.bonuscamera != null)
			{
				owner.onBonus(transform.position + Vector3.up * 1.5f, bonusProbabilityList, bonusCountRangeList);
			}
		}

		if (isBonusZombie)
		{
			MonoInstance<TutorialController>.instance.onGunnerBonusZombieDie(transform);
		}
	}

	private void createBloodDecal()
	{
		if (GameQuality.qualityLevel != QualityLevel.LOW)
		{
			MonoInstance<FactoryController>.instance.create(ObjectType.PARTICLE_BLOOD_DECAL,
				new Vector3(transform.position.x, 0.1f, transform.position.z));
		}
	}

	/// <summary>
	/// Blows up at the car: damages it, counts against the no self-destruction task and dies
	/// without a kill.
	/// </summary>
	public void explode()
	{
		if (hasDie)
			return;

		isSelfExplode = true;
		MonoInstance<FactoryController>.instance.create(ObjectType.PARTICLE_EXPLOSION, getCenter());
		MonoInstance<Car>.instance.onAttacked(property_explodeDamage, creator != null ? creator.toCarDirection : CarDirection.NULL);
		MonoInstance<TaskSystem>.instance.onZombieSelfExplode();
		MonoInstance<CameraController>.instance.shakeExplode(false);
		MonoInstance<AudioController>.instance.play(AudioType.EXPLODE);
		dieTime = 0;
		die();
	}

	/// <summary>
	/// The zombie's place relative to the car (the world origin) on the ground.
	/// </summary>
	public Vector3 getPos()
	{
		return new Vector3(transform.position.x, 0, transform.position.z);
	}

	public void hideHealthProgress()
	{
		if (healthProgress != null)
		{
			MonoInstance<FactoryController>.instance.recycle(ObjectType.HEALTH_PROGRESS, healthProgress.gameObject);
			healthProgress.target = null;
			healthProgress = null;
		}
	}

	/// <summary>
	/// A wave zombie from creator at its place: sub type, health and speed, the path to its place at
	/// the car, and the walk.
	/// </summary>
	public void init(ZombieCreator _creator, int _subType)
	{
		creator = _creator;
		subType = _subType;
		resetState();
		isBonusZombie = false;

		int subIndex = Mathf.Clamp(subType, 0, subHealthFactors.Length - 1);
		maxHealth = property_health * (type == ObjectType.ZOMBIE_L1 ? subHealthFactors[subIndex] : 1);
		healthFlag = maxHealth;
		property_speed = originSpeed * (type == ObjectType.ZOMBIE_L1 ? subSpeedFactors[Mathf.Clamp(subType, 0, subSpeedFactors.Length - 1)] : 1);
		willSelfExplode = type == ObjectType.ZOMBIE_L1 && MathHelper.isProbabilityTrue(probabilitySelfExplode);

		List<Vector3> points = new List<Vector3>();
		if (creator.pathPoints != null)
		{
			foreach (Transform point in creator.pathPoints)
			{
				points.Add(new Vector3(point.position.x, 0, point.position.z));
			}
		}
		Car car = MonoInstance<Car>.instance;
		carPosIndex = car.occupyAttackPos(creator.toCarDirection);
		isOccupyCarPos = carPosIndex >= 0;
		points.Add(car.getAttackPos(creator.toCarDirection, isOccupyCarPos ? carPosIndex : car.attackPosCount / 2));
		pathHelper.setPath(points, getPos());

		MonoInstance<ZombieListGetter>.instance.add(this);
		stateMachine.initState(ZombieStateWalk.getInstance());
	}

	/// <summary>
	/// A bonus zombie standing at its place, facing a random way.
	/// </summary>
	public void initBonus()
	{
		creator = null;
		subType = 0;
		resetState();
		isBonusZombie = true;
		maxHealth = property_health;
		healthFlag = maxHealth;
		property_speed = originSpeed;
		transform.eulerAngles = new Vector3(0, Random.Range(0f, 360f), 0);
		if (zombieAnim != null)
		{
			zombieAnim.idle();
		}
	}

	public override void onBulletHit(Vector3 hitPoint, float damageValue)
	{
		if (zombieAnim != null && !hasDie && !isInMove)
		{
			zombieAnim.getBullet();
		}
		damage(damageValue);
	}

	public override void onExplosion(Vector3 explodeDirection, float damageValue)
	{
		damage(damageValue);
	}

	/// <summary>
	/// The shock wave hurts and holds the zombie for controlTime seconds.
	/// </summary>
	public void onShockWaveHit(float damageValue, float controlTime)
	{
		dieType = ZombieDieType.SHOCK_WAVE;
		damage(damageValue);
		if (!hasDie)
		{
			controlTimeFlag = Mathf.Max(controlTimeFlag, controlTime);
		}
	}

	private void recycle()
	{
		MonoInstance<FactoryController>.instance.recycle(type, gameObject);
	}

	public void releaseCarPos()
	{
		if (isOccupyCarPos && creator != null)
		{
			MonoInstance<Car>.instance.releaseAttackPos(creator.toCarDirection, carPosIndex);
		}
		isOccupyCarPos = false;
		carPosIndex = -1;
	}

	private void resetState()
	{
		hasDie = false;
		hasAngry = false;
		hasArriveCar = false;
		isInMove = false;
		isSelfExplode = false;
		willSelfExplode = false;
		isOccupyCarPos = false;
		carPosIndex = -1;
		controlTimeFlag = 0;
		dieType = ZombieDieType.NULL;
		dieTime = zombieAnim != null ? zombieAnim.getLength(ZombieAnimationNames.DIE, 2.0f) : 2.0f;
		if (collider != null)
		{
			collider.enabled = true;
		}
		hideHealthProgress();
	}

	private void Update()
	{
		if (hasDie)
		{
			dieTimeFlag += Time.deltaTime;
			if (dieTimeFlag >= dieTime)
			{
				recycle();
			}
			return;
		}

		if (isBonusZombie)
			return;

		if (controlTimeFlag > 0)
		{
			controlTimeFlag -= Time.deltaTime;
			return;
		}

		stateMachine.update(Time.deltaTime);

		if (isInMove)
		{
			transform.position += direction * speed * Time.deltaTime;
		}
	}

	private void updateHealthView()
	{
		if (healthProgress == null)
		{
			GameObject progressObj = MonoInstance<FactoryController>.instance.create(ObjectType.HEALTH_PROGRESS);
			if (progressObj == null)
				return;
			healthProgress = progressObj.GetComponent<HealthProgress>();
			healthProgress.target = transform;
			healthProgress.upOffset = 2 * transform.localScale.y;
		}
		healthProgress.updateProgress(healthFlag, maxHealth);
	}
}
