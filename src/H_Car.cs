/*
 * Drives a Unity car through a highway mode. Each frame Update runs the state machine, reads tilt,
 * keyboard or button input, smooths it into a steer factor, updates forward speed and then calls
 * steering to yaw carRoot and slide it sideways within roadSide. Zombies hang in two slots per
 * side, and their summed shake power chooses between a little shake and a raise-up state;
 * collisions and speed-ups throw them off. Road-block trigger hits are classed as left, right or
 * middle, and only middle hits cost health, push the block and stop the car. Speed and its z part
 * are static fields shared by every instance, and Start must run before reset, since reset
 * restores the health that Start captured.
 */
using UnityEngine;
using System;
using System.Linq;

public class H_Car : MonoInstance<H_Car> 
{
    /// <summary>
    /// Created in Awake; states are entered through initState in reset and startDrive, and through
    /// changeState on shake, catch, collision, death and arrival.
    /// </summary>
    public StateMachine<H_Car> stateMachine;
    public H_CarAnimation animCtrl;

    public float normalSpeed;
    public float normalTurnAngle;
    public float minTurnAngle;
    /// <summary>
    /// Yaw range in degrees at full steer; steering recomputes it on every call, lerping from
    /// normalTurnAngle down to minTurnAngle as speed rises from normalSpeed to maxSpeed.
    /// </summary>
    public float turnAngle;
    
    public Transform[] forwardWheels;
    public Transform[] backWheels;

    public Renderer carBody;

    /// <summary>
    /// Half-width of the drivable road in world x; Awake overwrites it with 7, and past it Update
    /// drops outward input and sets isOut.
    /// </summary>
    public float roadSide;
    /// <summary>
    /// Half-extents used by isPosInCar in carBody local space: x is checked against sideways
    /// distance and y against forward distance.
    /// </summary>
    public Vector2 rectSizeForZombie;

    public H_WheelSpring[] rightWheelSprings;
    public H_WheelSpring[] leftWheelSprings;

    /// <summary>
    /// Sideways distance setPivot uses to move the shake pivot toward one side.
    /// </summary>
    public float shakePivotOffset;

    public Transform carHolder;
    public Transform shakeHelper;
    public Transform carRoot;
    public Transform carSpring;

    public Regulator timeRegulator = new Regulator(1f);

    public float angleSpeed;
    
    public bool isLeftRaise;
    /// <summary>
    /// Summed shakePowerTotal of the hanging zombies divided by property_weight; onShake compares
    /// it with 0.1 to choose a little shake or a raise-up.
    /// </summary>
    public float shakePower;

    public const float MAX_RAISE_SPEED = 180f;

    public float[] raiseSpeedList = new float[] { 0f, 50f, 90f, 130f };
    public float[] raiseAccelebrateAngleList = new float[] { 0f, 2f, 5f, 5f };

    /// <summary>
    /// True from a road-block trigger until carSpring's collision animation stops; while it is set,
    /// Update feeds no input into steerFactorQueue and onShake does nothing.
    /// </summary>
    public bool isCollisioning;
    public CarCollsionType collisionType;

    public bool hasDie;
    public bool hasCollsion;
    public bool hasArrived;
    public bool hasSpeedUpToNormal;

    /// <summary>
    /// Road block struck in a middle collision; delaySetCurrentBlockCarNull clears it one second
    /// later, and reset clears it too.
    /// </summary>
    public H_RoadBlock blockCollsionCar;

    /// <summary>
    /// Remaining middle hits; Start may replace it from stored car properties and records the
    /// result as originHealthCollsion, which is the cap used by addHealth and reset.
    /// </summary>
    public int healthCollision = 2;

    /// <summary>
    /// Divides the summed zombie shake power, so a heavier car shakes less; it must not be zero.
    /// </summary>
    public float property_weight = 1f;
    public int property_damage = 0;

    public bool isHighSpeed;
    /// <summary>
    /// Seconds since the last speed-up; Update ends the boost once this passes 1.
    /// </summary>
    public float timeFlagHighSpeed;

    public int property_speedUpAmounts;
    public int currentSpeedUp;

    public bool isLeftBtDown;
    public bool isRightBtDown;

    /// <summary>
    /// The ±0.8 threshold for brake sounds in steering, also used as the half-width for classing
    /// hits in calcCollisionType.
    /// </summary>
    private const float CAR_BRAKE_INPUT_FACTOR = 0.8f;
    /// <summary>
    /// Side of the last brake sound: 1 for right, -1 for left, 0 for none. A sound plays only when
    /// the steer factor crosses the threshold on a side other than the last one.
    /// </summary>
    public int carBrakeFlag = 0;

    public ParticleSystem[] trailGasList;

    /// <summary>
    /// Two hang points per side. A zombie in slot i of leftZombies or rightZombies hangs at the
    /// same index of leftHangs or rightHangs, and a null slot is free.
    /// </summary>
    public Transform[] leftHangs = new Transform[2];
    public Transform[] rightHangs = new Transform[2];
    public H_Zombie[] leftZombies = new H_Zombie[2];
    public H_Zombie[] rightZombies = new H_Zombie[2];


    public float speedFactor = 1f;
    /// <summary>
    /// Seconds counted by updateShakeTurn; each time the count passes 2, the zombies on the next
    /// side shake.
    /// </summary>
    public float timeToShakeFlag;
    public bool isLeftTurn;
    public bool isUpdateShakeTurn = true;

    /// <summary>
    /// Smooths the raw steer input, and its smoothValue drives steering; refreshCtrl sets its
    /// smooth time to 0.7 for button control and 0.5 otherwise.
    /// </summary>
    public FloatQueue steerFactorQueue = new FloatQueue(256, 0.5f);


    /// <summary>
    /// Boost acceleration in units per second squared (a tenth of it applies before speed first
    /// reaches normalSpeed), the speed cap before setNormalSpeed raises it, and the rate at which
    /// speed falls back toward normalSpeed.
    /// </summary>
    private float acceleration = 200f;
    private float oringinMaxSpeed = 70f;
    private float maxSpeed = 70f;
    private float deceleration = 20f;

    /// <summary>
    /// Forward component of speed, written on each steering call and zeroed by setSpeedZero; it is
    /// static, so every instance shares it.
    /// </summary>
    public static float speed_Z;
    /// <summary>
    /// Front-wheel yaw factor in [-1,1], set in Update from the smoothed steer value or from the
    /// button ramp.
    /// </summary>
    private float wheelFactor;

    /// <summary>
    /// Only an upper cap applies: with originHealthCollsion 2, a health of 1 plus 3 gives 2, while
    /// negative amounts lower health with no floor.
    /// </summary>
    public void addHealth(int health)
    {
        healthCollision += health;
        if (healthCollision > originHealthCollsion)
        {
            healthCollision = originHealthCollsion;
        }
        H_UIPlaying.instance.refreshHealthProgress(healthCollision, originHealthCollsion);
    }
    /// <summary>
    /// True while at least one middle hit has not been healed.
    /// </summary>
    public bool hasDamaged()
    {
        return healthCollision < originHealthCollsion;
    }
    /// <summary>
    /// Adds count to the charges as given, then shows the new total against
    /// property_speedUpAmounts.
    /// </summary>
    public void addSpeedUp(int count)
    {
        currentSpeedUp += count;
        if (currentSpeedUp > property_speedUpAmounts)
        {
        }
        H_UIPlaying.instance.refreshSpeedUpAmounts(currentSpeedUp, property_speedUpAmounts);
    }
    public void addSpeedUpfull()
    {
        currentSpeedUp = property_speedUpAmounts;
        H_UIPlaying.instance.refreshSpeedUpAmounts(currentSpeedUp, property_speedUpAmounts);
    }
    /// <summary>
    /// If the sum passes property_speedUpAmounts, currentSpeedUp is set to 10 instead; with 8
    /// allowed, 7 plus 3 gives 10.
    /// </summary>
    public void newaddSpeed(int count)
    {
        currentSpeedUp += count;
        if (currentSpeedUp > property_speedUpAmounts)
        {
            
            currentSpeedUp = 10;
        }
        H_UIPlaying.instance.refreshSpeedUpAmounts(currentSpeedUp, property_speedUpAmounts);
    }
	/// <summary>
	/// Builds the state machine before any state call, then switches the trail gas effects by
	/// quality: hidden on low and playing otherwise.
	/// </summary>
	private void Awake()
	{
        base.Awake();
		stateMachine = new StateMachine<H_Car>(this);

		if (GameQuality.qualityLevel == QualityLevel.LOW)
		{
			for (int i = 0; i < trailGasList.Length; i++)
			{
				trailGasList[i].gameObject.active = false;
			}
		}
        else
        {
            for (int i = 0; i < trailGasList.Length; i++)
            {
                trailGasList[i].Play();
            }
        }


        // Overrides any inspector value for roadSide.
        roadSide = 7f;
    }


    /// <summary>
    /// Every 2 seconds of accumulated time, the zombies on one side shake, alternating sides; if
    /// isLeftTurn starts true, the left side shakes at 2 s and the right side at 4 s.
    /// </summary>
    public void updateShakeTurn(float deltaTime)
    {
        timeToShakeFlag += deltaTime;
        if (timeToShakeFlag > 2f)
        {
            timeToShakeFlag = 0f;
            if (isLeftTurn)
            {
                letHangZombiesShake(leftZombies);
            }
            else
            {
                letHangZombiesShake(rightZombies);
            }
            isLeftTurn = !isLeftTurn;
        }
    }

    /// <summary>
    /// Each non-null zombie shakes and grows its shakePowerTotal by its step. The car's shakePower
    /// becomes the summed totals divided by property_weight, so totals of 0.3 and 0.5 with weight 2
    /// give 0.4.
    /// </summary>
    void letHangZombiesShake(H_Zombie[] zombies)
    {
        float sumPower = 0f;
        foreach (H_Zombie zombie in zombies)
        {
            if (zombie != null)
            {
                zombie.doShake();
                zombie.shakePowerTotal += zombie.shakePowerStep;
                sumPower += zombie.shakePowerTotal;
            }
        }

        this.shakePower = sumPower / property_weight;

        // In career level 1, before the highway tutorial is passed, shake power is capped at 0.6.
        if (GameController.getCareerLevel() == 1 && GameData.hasPassHighwayTutorial == false && shakePower > 0.6f)
        {
            shakePower = 0.6f;
        }
    }

    /// <summary>
    /// Moves the bounds' minimum corner, and the corner one bounds width along world x from it,
    /// into this car's local space. Both local x values above -0.8 give LEFT; otherwise both below
    /// 0.8 give RIGHT; anything else is MIDDLE.
    /// </summary>
    private float calcCollisionType(Collider other)
    {
        var bounds = other.bounds;
        Vector3 corner1 = bounds.min;
        Vector3 corner2 = corner1 + Vector3.right * bounds.size.x;

        var localCorner1 = transform.InverseTransformPoint(corner1);
        var localCorner2 = transform.InverseTransformPoint(corner2);

        var cornerX1 = localCorner1.x;
        var cornerX2 = localCorner2.x;

        // For LEFT the nearer corner is the smaller x, and for RIGHT it is the smaller mirrored x;
        // MIDDLE keeps 0, so it returns 1.
        float closerValue = 0f;

        float collisionWidth = CAR_BRAKE_INPUT_FACTOR;


        if (cornerX1 > -collisionWidth && cornerX2 > -collisionWidth)
        {
            closerValue = Mathf.Min(cornerX1, cornerX2);
            this.collisionType = CarCollsionType.LEFT;
        }
        else if (cornerX1 < collisionWidth && cornerX2 < collisionWidth)
        {
            closerValue = Mathf.Min(-cornerX1, -cornerX2);
            this.collisionType = CarCollsionType.RIGHT;
        }
        else
        {
            this.collisionType = CarCollsionType.MIDDLE;
        }

        // Divides the nearer corner by half this car's box width: a box width of 2 and a nearer
        // corner at 0.3 return 1 - 0.3 = 0.7. This object's collider must be a BoxCollider.
        return 1f - Mathf.Clamp01(closerValue / (((BoxCollider)base.collider).size.x * 0.5f));

    }
    /// <summary>
    /// Last road block handled; another trigger from the same collider is ignored until
    /// delaySetCurrentColliderNull clears this two seconds later.
    /// </summary>
    private Collider preCollideCollider;

    private void delaySetCurrentColliderNull()
    {
        preCollideCollider = null;
    }


    /// <summary>
    /// Reacts only to road-block layer hits, and not at all after arrival. Side hits play a rub
    /// animation and sound and then return, so the steps after the switch run only for middle hits.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
		if (hasArrived == true)
		{
			return;
		}

        if (other.gameObject.layer == LayerMask.NameToLayer("H_RoadBlock"))
        {
            if (preCollideCollider != other)
            {
                preCollideCollider = other;
                // Opens a two-second window in which the same collider cannot count again.
                Invoke("delaySetCurrentColliderNull", 2f);
                isCollisioning = true;

                // Sets collisionType as a side effect, and the switch below reads it.
                var closer = calcCollisionType(other);

                switch (collisionType)
                {
                    case CarCollsionType.MIDDLE:
                        {
                            isHighSpeed = false;
                            // In career level 1, before the highway tutorial is passed, middle
                            // hits cost no health.
                            if (GameController.getCareerLevel() == 1 && GameData.hasPassHighwayTutorial == false)
                            {
                            }
                            else
                            {
                                healthCollision--;
                            }

                        }
                        break;
                    case CarCollsionType.LEFT:
                        {
                            // Hits deeper than 0.5 play the big collision animation.
                            if (closer <= 0.5f)
                            {
                                carSpring.animation.Play("H_car_collision_in_left_little");
                            }
                            else
                            {
                                carSpring.animation.Play("H_car_collision_in_left_big");
                            }

                            MonoInstance<AudioController>.instance.play(AudioType.CAR_RUB);

                        }
                        return;
                    case CarCollsionType.RIGHT:
                        {
                            if (closer <= 0.5f)
                            {
                                carSpring.animation.Play("H_car_collision_in_right_little");
                            }
                            else
                            {
                                carSpring.animation.Play("H_car_collision_in_right_big");
                            }
                            MonoInstance<AudioController>.instance.play(AudioType.CAR_RUB);
                        }
                        return;
                    default:
                        return;
                }

                // The other collider must have an attached Rigidbody.
                blockCollsionCar = other.attachedRigidbody.GetComponent<H_RoadBlock>();

                if (blockCollsionCar != null)
                {
                    blockCollsionCar.setToRigidbody();
                    // The impulse scales with speed relative to normalSpeed and with this car's
                    // mass: speed 70, normalSpeed 35 and mass 2 give a factor of 4, which is an
                    // impulse of 40 along carRoot.forward at the car root.
                    var factor = speed / normalSpeed;
                    factor *= this.GetComponent<Rigidbody>().mass;
                    blockCollsionCar.GetComponent<Rigidbody>().AddForceAtPosition(carRoot.forward * 10 * factor, this.carRoot.transform.position, ForceMode.Impulse);
                }

                // At zero health the die state takes over. Otherwise the car stops dead, and the
                // tutorial and block reference each get a delayed callback.
                if (healthCollision <= 0)
                {
                    stateMachine.changeState(H_CarStateDie.getInstance());
                    
                }
                else
                {
                    Camera.main.animation.Play();
                    this.setSpeedZero();
                    Invoke("delayInvokeOnCollide", 0.3f);
                    Invoke("delaySetCurrentBlockCarNull", 1f);

                    MonoInstance<AudioController>.instance.play(AudioType.CAR_COLLISION);
                } 
                MonoInstance<H_TaskSystem>.instance.onCarCollide();

                H_UIPlaying.instance.refreshHealthProgress(healthCollision, originHealthCollsion);

                // Every collision that reaches this point also throws all hanging zombies.
                collideThrowZombies();
            }
        }
    }

    public void collideThrowZombies()
    { 
        for (int i = 0; i < leftZombies.Length; i++)
        {
            if (leftZombies[i] != null)
            {
                leftZombies[i].onCarCollideThrow();

            }
        }

        for (int i = 0; i < rightZombies.Length; i++)
        {
            if (rightZombies[i] != null)
            {
                rightZombies[i].onCarCollideThrow();
            }
        }
    }

    /// <summary>
    /// Runs 0.3 s after a middle hit the car survives, and notifies the tutorial only when
    /// hasPassHighwayTutorial is set.
    /// </summary>
    private void delayInvokeOnCollide()
    {
        if (GameData.hasPassHighwayTutorial)
        {
            MonoInstance<TutorialController>.instance.onHighwayCarCollide();
        }
        
    }

    private void delaySetCurrentBlockCarNull()
    {
        this.blockCollsionCar = null;
    }

    /// <summary>
    /// Returns the car to its start condition: normal state, flags cleared, health back to the
    /// value captured in Start, speed zero, transforms at the origin, full speed-up charges,
    /// hanging zombies recycled and steer values zeroed.
    /// </summary>
    public void reset()
    {
        this.stateMachine.initState(H_CarStateNormal.getInstance());
        this.hasDie = false;
        this.hasArrived = false;
        this.hasCollsion = false;
        this.isCollisioning = false;

        this.healthCollision = originHealthCollsion;

        setSpeedZero();
        this.resetCarTransform();

        this.steerFactorQueue.reset();

        turnAngle = normalTurnAngle;
        currentSpeedUp = property_speedUpAmounts;
        H_UIPlaying.instance.refreshSpeedUpAmounts(currentSpeedUp, property_speedUpAmounts);
        isHighSpeed = false;

        H_UIPlaying.instance.refreshHealthProgress(healthCollision, originHealthCollsion);

        this.preCollideCollider = null;
        this.recycleHangedZombies();
        this.blockCollsionCar = null;

        currentSteerFactor = 0f;
        currentSteerFactor = 0f;
        factorSpeed = 0f;
    }

    /// <summary>
    /// Reserves a random free hang slot on the requested side for zombie and returns its hang
    /// point, or returns null when both slots are taken.
    /// </summary>
    public UnityEngine.Transform getZombieHang(bool isLeft, H_Zombie zombie)
    {
        if (isLeft)
        {
            return getRandomHang(leftZombies, leftHangs, zombie);
        }
        else
        {
            return getRandomHang(rightZombies, rightHangs, zombie);
        }
    }

    /// <summary>
    /// Frees the first slot that holds zombie, searching the left side before the right; returns
    /// false if the zombie hangs nowhere.
    /// </summary>
    public bool detachZombieFromHang(H_Zombie zombie)
    { 
        for (int i = 0; i < leftZombies.Length; i++)
        {
            if (leftZombies[i] == zombie)
            {
                leftZombies[i] = null;
                return true;
            }
        }

        for (int i = 0; i < rightZombies.Length; i++)
        {
            if (rightZombies[i] == zombie)
            {
                rightZombies[i] = null;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Transform of the first hanging zombie, checking left slots before right ones, or null if
    /// none hang.
    /// </summary>
    private UnityEngine.Transform getHangedZombie()
    {
        for (int i = 0; i < leftZombies.Length; i++)
        {
            if (leftZombies[i] != null)
            {
                return leftZombies[i].transform;
            }
        }

        for (int i = 0; i < rightZombies.Length; i++)
        {
            if (rightZombies[i] != null)
            {
                return rightZombies[i].transform;
            }
        }
        return null;
    }

    public int getHangedZombieCount()
    {
        int ret = 0;
        for (int i = 0; i < leftZombies.Length; i++)
        {
            if (leftZombies[i] != null)
            {
                ret++;
            }
        }

        for (int i = 0; i < rightZombies.Length; i++)
        {
            if (rightZombies[i] != null)
            {
                ret++;
            }
        }

        return ret;
    }

    /// <summary>
    /// Random.Range with int bounds returns 0 or 1, so this tries a random slot and then the other
    /// one. A free slot is filled with zombie before its hang point is returned. Both arrays need
    /// at least two entries.
    /// </summary>
    private Transform getRandomHang(H_Zombie[] zombies, Transform[] hangs, H_Zombie zombie)
    {
        int index = UnityEngine.Random.Range(0, 2);
        if (zombies[index] == null)
        {
            zombies[index] = zombie;
            return hangs[index];
        }

        index = (index + 1) % 2;
        if (zombies[index] == null)
        {
            zombies[index] =  zombie;
            return hangs[index];
        }

        return null;
    }

    /// <summary>
    /// Recycles each hanging zombie and frees its slot.
    /// </summary>
    public void recycleHangedZombies()
    {
        for (int i = 0; i < leftZombies.Length; i++)
        {
            if (leftZombies[i] != null)
            {
                leftZombies[i].recycleZombie();
                leftZombies[i] = null;
            }
        }

        for (int i = 0; i < rightZombies.Length; i++)
        {
            if (rightZombies[i] != null)
            {
                rightZombies[i].recycleZombie();
                rightZombies[i] = null;
            }
        }
    }

    public bool isZombieHanged()
    {
        bool bRet = false;
        foreach (var zombie in this.leftZombies)
        {
            if (zombie != null)
            {
                bRet = true;
            }
        }

        foreach (var zombie in this.rightZombies)
        {
            if (zombie != null)
            {
                bRet = true;
            }
        }

        return bRet;
    }

    /// <summary>
    /// A boost cannot start while another is running, after death or after arrival.
    /// </summary>
    public bool canSpeedUp()
    {
        return !isHighSpeed && !hasDie && !hasArrived;
    }

    /// <summary>
    /// Spends one charge, starts a one-second boost that Update times, and throws every hanging
    /// zombie as a speed-up throw.
    /// </summary>
    public void speedUp()
    {
        if (canSpeedUp())
        {
            MonoInstance<AudioController>.instance.play(AudioType.CAR_SPEED_UP);
            currentSpeedUp--;
            H_UIPlaying.instance.refreshSpeedUpAmounts(currentSpeedUp, property_speedUpAmounts);

            timeFlagHighSpeed = 0f;
            isHighSpeed = true;

            throwZombies(leftZombies, true);
            throwZombies(rightZombies, true);

            Camera.main.animation.Play("H_camera_acc");
    
            MonoInstance<H_TaskSystem>.instance.onUseSpeedUp();
        }
    }

    public void hideHangedZombiesProgress()
    {
        for (int i = 0; i < leftZombies.Length; i++)
        {
            if (leftZombies[i] != null)
            {
                leftZombies[i].hideHealthProgress();
            }
        }

        for (int i = 0; i < rightZombies.Length; i++)
        {
            if (rightZombies[i] != null)
            {
                rightZombies[i].hideHealthProgress();
            }
        }
    }

    /// <summary>
    /// zombies : leftZombies or rightZombies
    /// </summary>
    public void throwZombies(H_Zombie[] zombies, bool isSpeedUpThrow)
    {
        foreach (H_Zombie zombie in zombies)
        {
            if (zombie != null)
            {
                zombie.onThrow(isSpeedUpThrow);
            }
        }
    }

    /// <summary>
    /// Ignored after arrival, during a collision or after death. The raised side is the one
    /// opposite the zombie. Below 0.1 shake power only a little shake runs; otherwise the pivot
    /// moves to the zombie's side and the car raises up.
    /// </summary>
    public void onShake(bool isZombieAtLeft)
    {
        if (this.hasArrived == false && isCollisioning == false && hasDie == false)
        {
            isLeftRaise = ! isZombieAtLeft;

            if (shakePower < 0.1f)
            {
                stateMachine.changeState(H_CarStateLittleShake.getInstance());
            }
            else
            {
                if (isZombieAtLeft)
                {
                    setPivot(CarPivotType.LEFT);
                }
                else
                {
                    setPivot(CarPivotType.RIGHT);
                }
                stateMachine.changeState(H_CarStateRaiseUp.getInstance());
            }
        }
    }

    /// <summary>
    /// The tutorial always hears of the first hanging zombie and the count. The task system is
    /// told, and the catch state entered, only while the car is in the normal state, and entering
    /// the catch state also needs a live car. The pivot is centred before that state starts.
    /// </summary>
    public void onCatch(bool isLeft)
    {
        int count = this.getHangedZombieCount();

        MonoInstance<TutorialController>.instance.onHighwayZombieCatch(this.getHangedZombie(), count);

        if (this.stateMachine.isInState(H_CarStateNormal.getInstance()))
        {
            MonoInstance<H_TaskSystem>.instance.onZombieCatch(count);
        }
        

        if (hasDie == false && this.stateMachine.isInState(H_CarStateNormal.getInstance()))
        {
            setPivot(CarPivotType.MIDDLE);

            if (isLeft)
            {
                stateMachine.changeState(H_CarStateLeftCatch.getInstance());
            }
            else
            {
                stateMachine.changeState(H_CarStateRightCatch.getInstance());
            }
        }
    }

    /// <summary>
    /// Only a live car can arrive. It sets hasArrived, which stops triggers and input, enters the
    /// arrive state, reports a won game and throws off any hanging zombies.
    /// </summary>
    public void onArrive()
    {
        if (hasDie == false)
        {
            hasArrived = true;

            stateMachine.changeState(H_CarStateArrive.getInstance());
            


            MonoInstance<H_GameStateController>.instance.onGameOver(true);

            if (this.isZombieHanged() == true)
            {
                throwZombies(leftZombies, false);
                throwZombies(rightZombies, false);
            }
        }
    }

    /// <summary>
    /// Tests pos against a rectangle centred on carBody in its local x-z plane, ignoring height.
    /// With rectSizeForZombie (1, 2), local (0.5, y, -1.5) is inside and (1.2, y, 0) is not.
    /// </summary>
    public bool isPosInCar(Vector3 pos)
    {
        pos = carBody.transform.InverseTransformPoint(pos);

        var x = Mathf.Abs(pos.x);
        var z = Mathf.Abs(pos.z);

        return x < rectSizeForZombie.x && z < rectSizeForZombie.y;
    }

    /// <summary>
    /// When enabled, loads health, weight, speed-up charges and damage from stored car data. It
    /// then records the starting health as the cap used by addHealth, hasDamaged and reset.
    /// </summary>
    private void Start()
    {
        if (GameController.isPropertyGetFromDataStore == true)
        {
            int[] indexs = MathHelper.get2DArrayLine(GameController.carLevelList, GameController.carType);
            var prop = PropertyData.getAllCarProperty(GameController.carType, indexs);

            healthCollision = prop.H_health;
            property_weight = prop.H_weight;
            property_speedUpAmounts = prop.speedUpAmounts;
            property_damage = prop.H_damage;
        }

        originHealthCollsion = healthCollision;
        currentSpeedUp = property_speedUpAmounts;
        turnAngle = normalTurnAngle;
        H_UIPlaying.instance.refreshSpeedUpAmounts(currentSpeedUp, property_speedUpAmounts);

        refreshCtrl();
    }

    private int originHealthCollsion;

    private float xMoveFactor = 1f;
    private bool isOut = false;

    private bool hasEnterRightOut;
    private bool hasEnterLeftOut;

    private float factorSpeed;

    /// <summary>
    /// Enables this component so Update runs, clears the brake-sound side and enters the normal
    /// state.
    /// </summary>
    public void startDrive()
    {
        carBrakeFlag = 0;
        this.enabled = true;
        this.stateMachine.initState(H_CarStateNormal.getInstance());
    }

    /// <summary>
    /// Button-mode steer value, ramped in Update and written into steerFactorQueue.smoothValue.
    /// </summary>
    private float currentSteerFactor;
    private float currentRealSteerFactor;

    public void refreshCtrl()
    {
        if (GameData.isHighwayButtonCtrl == true)
        {
            steerFactorQueue.setSmoothTime(0.7f);
        }
        else
        {
            steerFactorQueue.setSmoothTime(0.5f);
        }
    }

    /// <summary>
    /// Update calls this every frame with the smoothed factor. It plays brake sounds, recomputes
    /// turnAngle from speed, yaws carRoot and the front wheels, and moves carRoot sideways by the x
    /// part of speed.
    /// </summary>
    public void steering(float factor)
    {
        // factor ∈ [-1,1]
        factor = MonoInstance<H_GameStateController>.instance.mCurveCarSteerFactor.evaluate(factor);

        if (factor > CAR_BRAKE_INPUT_FACTOR)
        {
            if (carBrakeFlag <= 0)
            {
                MonoInstance<AudioController>.instance.play(AudioType.CAR_BRAKE);
                carBrakeFlag = 1;
            }
        }
        else if (factor < -CAR_BRAKE_INPUT_FACTOR)
        {
            if (carBrakeFlag >= 0)
            {
                MonoInstance<AudioController>.instance.play(AudioType.CAR_BRAKE);
                carBrakeFlag = -1;
            }
        }

        
        //超速打方向自动减少旋转角度
        float speedFactor = (speed - normalSpeed) / (maxSpeed - normalSpeed);
        // With normalSpeed 50, maxSpeed 70 and speed 60 the value is 0.5, so turnAngle sits
        // halfway between normalTurnAngle and minTurnAngle; at or below normalSpeed it stays at
        // normalTurnAngle.
        speedFactor = Mathf.Clamp01(speedFactor);
        turnAngle = Mathf.Lerp(normalTurnAngle, minTurnAngle, speedFactor);


        // Car yaw uses the curve-mapped input, while the wheel yaw below uses wheelFactor from
        // Update.
        var carRotate = factor * turnAngle;
        carRoot.eulerAngles = new Vector3(carRoot.eulerAngles.x, carRotate, carRoot.eulerAngles.z);

        for (int i = 0; i < forwardWheels.Length; i++)
        {
            // Wheels whose local yaw lies between 90 and 270 face backward, so they get the same
            // steer yaw plus 180.
            if (forwardWheels[i].localEulerAngles.y < 90 ||
                forwardWheels[i].localEulerAngles.y > 270)
            {
                forwardWheels[i].localEulerAngles = new Vector3(forwardWheels[i].localEulerAngles.x,
                                                                wheelFactor * turnAngle * 1,
                                                                forwardWheels[i].localEulerAngles.z);
            }
            else
            {
                forwardWheels[i].localEulerAngles = new Vector3(forwardWheels[i].localEulerAngles.x,
                                                               wheelFactor * turnAngle * 1 + MAX_RAISE_SPEED,
                                                                forwardWheels[i].localEulerAngles.z);
            }
        }

        var forward = carRoot.forward;
        // speed_Z is published for other code, and speed_X is scaled by xMoveFactor.
        speed_Z = speed * forward.z;
        var speed_X = speed * forward.x * xMoveFactor;

        var newRootX = carRoot.position.x + speed_X * Time.deltaTime;

        // Past the road edge, x moves only when position.x and factor have opposite signs, that
        // is, when steering back toward the centre: at x 8 it moves with factor -0.5 and holds
        // with factor 0.5. The first entry on each outer side resets the camera's deltaFactor.
        if (isOut == true)
        {
            if (carRoot.position.x * factor < 0)
            {
                carRoot.position = carRoot.position.setX(newRootX);
            }
            else
            {

                if (carRoot.position.x > 0 && hasEnterRightOut == false)
                {
                    hasEnterRightOut = true;
                    MonoInstance<H_CameraController>.instance.deltaFactor = 0f;
                }

                if (carRoot.position.x < 0 && hasEnterLeftOut == false)
                {
                    hasEnterLeftOut = true;
                    MonoInstance<H_CameraController>.instance.deltaFactor = 0f;
                }
            }
        }
        else
        {
            hasEnterRightOut = false;
            hasEnterLeftOut = false;

            carRoot.position = carRoot.position.setX(newRootX);
        }
    }

    /// <summary>
    /// hasSpeedUpToNormal latches once speed first reaches normalSpeed. Boosting adds acceleration
    /// until speed passes maxSpeed, then clamps it. Without a boost, speed grows at a tenth of
    /// acceleration before the latch (20 per second with 200, about 2 s to reach 40); after it,
    /// speed falls by deceleration and snaps to normalSpeed once below it.
    /// </summary>
    public void updateSpeed(bool isSpeedUp)
    {
        if (hasSpeedUpToNormal == false)
        {
            if (speed >= normalSpeed)
            {
                hasSpeedUpToNormal = true;
            }
        }

        if (isSpeedUp)
        {
            if (speed > maxSpeed)
            {
                speed = maxSpeed;
            }
            else
            {
                speed += acceleration * Time.deltaTime;
            }
        }
        else
        {
            if (hasSpeedUpToNormal)
            {
                if (speed < normalSpeed)
                {
                    speed = normalSpeed;
                }
                else
                {
                    speed -= deceleration * Time.deltaTime;
                }
            }
            else
            {
                speed += 0.1f * acceleration * Time.deltaTime;
            }
        }

        // Wheels spin at speed times 100 degrees per second about their local x axis.
        for (int i = 0; i < forwardWheels.Length; i++)
        {
            forwardWheels[i].Rotate(Vector3.right, Time.deltaTime * speed * 100, Space.Self);
        }

        for (int i = 0; i < backWheels.Length; i++)
        {
            backWheels[i].Rotate(Vector3.right, Time.deltaTime * speed * 100, Space.Self);
        }
    }

    /// <summary>
    /// Current forward speed; it is static, so every instance and other classes share one value.
    /// </summary>
    public static float speed;

    public void resetCarTransform()
    { 
        this.carRoot.transform.position = Vector3.zero;
        this.carRoot.transform.rotation = Quaternion.identity;
        this.carSpring.transform.localRotation = Quaternion.identity;
        this.transform.localRotation = Quaternion.identity;
        this.shakeHelper.localRotation = Quaternion.identity;
    }

    /// <summary>
    /// Also clears the latch, so the car ramps back up slowly, and stops the engine sound.
    /// </summary>
    public void setSpeedZero()
    {
        speed = 0f;
        speed_Z = 0f;
        hasSpeedUpToNormal = false;
        MonoInstance<AudioController>.instance.stop(AudioType.CAR_ENGINE);
    }

	/// <summary>
	/// Disables the wheel springs on the side that is not raised.
	/// </summary>
	private void onSetPivot()
	{
		setWheelSpringState(!isLeftRaise, false);
	}

	public void setWheelSpringState(bool isLeft, bool enabled)
    {
        if (isLeft)
        {
            for (int i = 0; i < leftWheelSprings.Length; i++)
            {
                leftWheelSprings[i].enabled = enabled;
            }
        }
        else
        {
            for (int i = 0; i < rightWheelSprings.Length; i++)
            {
                rightWheelSprings[i].enabled = enabled;
            }
        }
    }

    /// <summary>
    /// Scales by speedFactor. Above 65 (70 minus 5), maxSpeed becomes normalSpeed + 5, so 68 gives
    /// 73; otherwise maxSpeed keeps its current value. Clearing the latch makes speed ramp up to
    /// the new normal.
    /// </summary>
    public void setNormalSpeed(float newSpeed)
    {
        this.normalSpeed = newSpeed * speedFactor;
        if (this.normalSpeed > oringinMaxSpeed - 5f)
        {
            maxSpeed = this.normalSpeed + 5f;
        }

        hasSpeedUpToNormal = false;
    }

    /// <summary>
    /// shakeHelper and carHolder always get equal and opposite x offsets of shakePivotOffset, and
    /// MIDDLE puts both at zero.
    /// </summary>
    public void setPivot(CarPivotType type)
    {
        switch (type)
        {
            case CarPivotType.MIDDLE:
                {
                    shakeHelper.localPosition = Vector3.zero;
                    carHolder.localPosition = Vector3.zero;
                }
                break;
            case CarPivotType.LEFT:
                {
                    shakeHelper.localPosition = new Vector3(-shakePivotOffset, 0f, 0f);
                    carHolder.localPosition = new Vector3(shakePivotOffset, 0f, 0f);
                }
                break;
            case CarPivotType.RIGHT:
                {
                    shakeHelper.localPosition = new Vector3(shakePivotOffset, 0f, 0f);
                    carHolder.localPosition = new Vector3(-shakePivotOffset, 0f, 0f);
                }
                break;
        }
    }

    /// <summary>
    /// The state machine updates first in every case. After that, a set hasCollsion stops
    /// everything, arrival only eases steering back to zero, and death stops input. Otherwise the
    /// method reads input, limits it at the road edges, smooths it, updates speed and steers.
    /// </summary>
    private void Update()
    {
        float deltaTime = Time.deltaTime;

        stateMachine.update(deltaTime);

        if (hasCollsion == true)
        {
            return;
        }

        if (hasArrived == true)
        {
            steerFactorQueue.update(0f, deltaTime);
            steering(steerFactorQueue.smoothValue);
            return;
        }

        if (hasDie == true)
        {
            return;
        }

        float cosValue = 0f;


        if (Application.platform == RuntimePlatform.Android)
        {
            if (GameData.isHighwayButtonCtrl == false)
            {
                // A sideways tilt of 0.25 g gives 0.5, and 0.5 g or more saturates at ±1.
                cosValue = Mathf.Clamp(Input.acceleration.x / 0.5f, -1f, 1f);
            }
            else
            {
                // The left button sets -1 and the right adds 1, so both together give 0.
                if (isLeftBtDown)
                {
                    cosValue = -1f;
                }
                if (isRightBtDown)
                {
                    cosValue += 1f;
                }

                cosValue = Mathf.Clamp(cosValue, -1f, 1f);
            }
        }
        else
        {
            cosValue = Input.GetAxis("Horizontal");

            if (isLeftBtDown)
            {
                cosValue = -1f;
            }
            if (isRightBtDown)
            {
                cosValue += 1f;
            }
            cosValue = Mathf.Clamp(cosValue, -1f, 1f);
        }

        isOut = false;

        // Beyond roadSide on one side, input toward that side is dropped.
        if (transform.position.x > roadSide && cosValue > 0)
        {
            cosValue = 0f;
        }
        else if (transform.position.x < -roadSide && cosValue < 0)
        {
            cosValue = 0f;
        }

        if (Mathf.Abs(transform.position.x) > roadSide)
        {
            isOut = true;
        }

        if (isCollisioning == false)
        {
            steerFactorQueue.update(cosValue, deltaTime);
        }
        else
        {
            // When the collision animation ends, the pose carSpring reached is moved into carRoot
            // and carSpring is reset. The steer factor is then recovered from the yaw, so steering
            // continues from that pose: yaw 10 with turnAngle 20 gives 0.5 before the curve is
            // inverted.
            if (carSpring.animation.isPlaying == false)
            {
                isCollisioning = false;
                carRoot.position = carSpring.position;
                carSpring.localPosition = Vector3.zero;

                carRoot.eulerAngles = new Vector3(0f, carSpring.eulerAngles.y, 0);
                carSpring.localRotation = Quaternion.identity;

                var rot =  MathHelper.getFixedAngle(carRoot.eulerAngles.y);
                var factor = Mathf.Clamp(rot / turnAngle, -1f, 1f);

                factor = MonoInstance<H_GameStateController>.instance.mCurveCarSteerFactor.getFirstTimeByValue(factor);
                steerFactorQueue.setSmoothVaule(factor);

                currentSteerFactor = factor;
            }
        }

        wheelFactor = steerFactorQueue.smoothValue;

        // The boost started by speedUp lasts until more than one second has passed.
        if (isHighSpeed)
        {
            updateSpeed(true);
            timeFlagHighSpeed += deltaTime;
            if (timeFlagHighSpeed > 1f)
            {
                isHighSpeed = false;
            }
        }
        else
        {
            updateSpeed(false);
        }

        if (Application.platform != RuntimePlatform.Android)
        {
            // On non-Android platforms, holding W accelerates as well, in addition to the call
            // above.
            if (Input.GetKey(KeyCode.W))
            {
                updateSpeed(true);
            }
        }


        // Button control replaces the queue's smoothing with a ramp. Holding a button raises
        // factorSpeed toward 1.8 and moves currentSteerFactor by it each second, so full lock from
        // 0 takes a little over half a second; releasing both buttons eases it back to 0.
        if (GameData.isHighwayButtonCtrl == true)
        {
            // Pressing outward while past the road edge decays the steer values quickly instead of
            // steering further out.
            bool bSteerZero = false;
            if (isOut == true)
            {
                if (transform.position.x > 0 && isRightBtDown)
                {
                    bSteerZero = true;
                }
                else if (transform.position.x < 0 && isLeftBtDown)
                {
                    bSteerZero = true;
                }
            }

            if (bSteerZero == true)
            {
                factorSpeed = Mathf.Lerp(factorSpeed, 0f, deltaTime * 2f);
                currentRealSteerFactor = Mathf.Lerp(currentRealSteerFactor, 0f, deltaTime * 2f);
                currentSteerFactor = Mathf.Lerp(currentSteerFactor, 0f, deltaTime * 4f);
                wheelFactor = Mathf.Lerp(wheelFactor, 0f, deltaTime * 4f);

                steerFactorQueue.realValue = 0f;
            }
            else if (isLeftBtDown == false && isRightBtDown == false)
            {
                factorSpeed = Mathf.Lerp(factorSpeed, 0f, deltaTime * 2f);
                currentRealSteerFactor = Mathf.Lerp(currentRealSteerFactor, 0f, deltaTime * 2f);
                currentSteerFactor = Mathf.Lerp(currentSteerFactor, 0f, deltaTime * 2f);
                wheelFactor = 0;

                steerFactorQueue.realValue = 0f;
            }
            else
            {
                factorSpeed = Mathf.Lerp(factorSpeed, 1.8f, deltaTime * 5f);

                if (isLeftBtDown)
                {
                    currentRealSteerFactor = Mathf.Lerp(currentRealSteerFactor, -1f, deltaTime * 5f);

                    currentSteerFactor -= deltaTime * factorSpeed;
                    wheelFactor -= deltaTime * factorSpeed;

                    steerFactorQueue.realValue = -1f;
                }

                if (isRightBtDown)
                {
                    currentRealSteerFactor = Mathf.Lerp(currentRealSteerFactor, 1f, deltaTime * 5f);

                    currentSteerFactor += deltaTime * factorSpeed;
                    wheelFactor += deltaTime * factorSpeed;

                    steerFactorQueue.realValue = 1f;
                }
            }

            // After the branches, realValue always ends as the unclamped currentSteerFactor and
            // smoothValue as its clamped value.
            steerFactorQueue.realValue = currentSteerFactor;

            currentSteerFactor = Mathf.Clamp(currentSteerFactor, -1f, 1f);
            wheelFactor = Mathf.Clamp(wheelFactor, -1f, 1f);

            steerFactorQueue.smoothValue = currentSteerFactor;
        }
        

        steering(steerFactorQueue.smoothValue);

        if (isUpdateShakeTurn == true)
        {
            updateShakeTurn(deltaTime);
        }
    }
}
