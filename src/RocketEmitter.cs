/*
 * Fires rockets one at a time and gates reloading. onSingleEmit spends a round and launches a
 * pooled Rocket from screen point (x, y) toward whatever the camera's forward ray hits. It then
 * puts the emitter in LOADING with input disabled until property_rate seconds have passed. init
 * runs once: it loads stats from GameController when configured and converts (x, y) by the screen
 * scale. The static isbuybullet flag switches the magazine cap between property_amounts and 10.
 * Each rocket keeps a reference to this emitter and reads its damage and radius when it explodes.
 */
using UnityEngine;

public class RocketEmitter : Emitter
{
    /// <summary>
    /// 发射点
    /// </summary>
    public float x, y;


    /// <summary>
    /// 子弹剩余数
    /// </summary>
    private int remainAmounts;

    /// <summary>
    /// 火箭造成伤害的范围
    /// </summary>
    public float property_damageRadius = 5.0f;

    /// <summary>
    /// 火箭 造成的伤害
    /// </summary>
    public float property_damage = 5.0f;

    /// <summary>
    /// 使用所能使用的最大子弹量
    /// </summary>
    public int property_amounts = 100;

    /// <summary>
    /// 再发射间隔
    /// </summary>
    public float property_rate = 1.0f;

    public static bool isbuybullet = false;
    
    /// <summary>
    /// 发射
    /// </summary>
    public void emit()
    {
        GameObject rocketObject = MonoInstance<FactoryController>.instance.create(ObjectType.ROCKET);
        Rocket bullet = null;

        if (rocketObject != null)
        {
            bullet = rocketObject.GetComponent<Rocket>();
        }


        if (bullet != null)
        {
            bullet.emitter = this;

            Camera camera = Camera.main;
            // ScreenToWorldPoint's z is the distance from the camera, so the rocket appears 2
            // units in front of it at the launch point.
            bullet.transform.position = camera.ScreenToWorldPoint(new Vector3(x, y, 2));

            Vector3 targetPos;
            RaycastHit hitInfo;

            if (Physics.Raycast(camera.transform.position, camera.transform.forward, out hitInfo))
            {
                targetPos = hitInfo.point;
            }
            else
            {
                // If the ray hits nothing, the rocket aims at a point distanceToAlive ahead along
                // the camera's forward.
                targetPos = camera.transform.position + camera.transform.forward * bullet.distanceToAlive;
            }

            Vector3 direction = (targetPos - bullet.transform.position).normalized;
            bullet.transform.LookAt(targetPos);
            // Rolls the rocket 45 degrees about its own forward axis after LookAt; this does not
            // change where it points.
            bullet.transform.Rotate(Vector3.forward, 45, Space.Self);

            bullet.shoot(direction);
            bullet.reset();

            MonoInstance<TaskSystem>.instance.onUseGreatWeapon();

            MonoInstance<AudioController>.instance.play(AudioType.ROCKED_FIRE);
            
        
        }
    }

    protected override void init()
    {
        if (!isInit)
        {
            // The guard makes the screen-scale multiply below happen once; running it again would
            // scale x and y twice.
            isInit = true;

            if (GameController.isPropertyGetFromDataStore)
            {
                WeaponProperty pro = GameController.getRocketProperty(GreatWeaponType.ROCKET);

                property_damage = pro.damage;
                property_rate = pro.rate;
                property_damageRadius = pro.damgeRadius;
                property_amounts = pro.amounts;
            }

            x *= MyScreen.screenScale.x;
            y *= MyScreen.screenScale.y;

            remainAmounts = property_amounts;

            Emitter.isbuybullet = false;
        }
    }


    public override void onAddAmmo(int count)
    {
        remainAmounts += count;
        // Example: cap 100 with 95 left plus 10 added gives 105, which is cut to 100. With
        // isbuybullet set, the cap is 10 instead.
        if (remainAmounts > (Emitter.isbuybullet ? 10 : property_amounts))
        {
            if (!Emitter.isbuybullet)
            {
                remainAmounts = property_amounts;
            }
            else
                remainAmounts = 10;
        }

        //update ui;
        if (emitterInput != null && emitterInput.emitter == this)
        {
            emitterInput.enableInput();


			float outamount=0;

			if(!Emitter.isbuybullet)
			{
			  outamount=property_amounts;
			}
			else
			{
				outamount=10;
			}

            UIPlaying.instance.updateMagazine(remainAmounts, outamount); 
        }
    }

    public override void onSingleEmit()
    {
        if (remainAmounts > 0)
        {
            
            MonoInstance<CameraController>.instance.rocketEmitShake();
            emit();
            remainAmounts--;

            // Firing the last round shows the no-ammo hint and skips LOADING, so input stays
            // enabled.
            if (remainAmounts <= 0)
            {
                MonoInstance<InfoHintController>.instance.showTxt(GameTextDes.Instance.text_no_ammo, InfoHintController.DEFAULT_SHOW_TIME);
                remainAmounts = 0;
            }
            else
            {
                timeFlag = 0;
                emitterInput.disableInput();
                changeState(EmitterState.LOADING);
                MonoInstance<WeaponReloadView>.instance.show();
            }

			float outamount=0;

			if(!Emitter.isbuybullet)
			{
			  outamount=property_amounts;
			}
			else
			{
				outamount=10;
			}
            UIPlaying.instance.updateMagazine(remainAmounts, outamount);
        }
        else
        {
            // Trying to fire with nothing left opens the no-rocket panel and pauses the game.
            UIPlaying.instance.uiGetter.norocketbulletobj.SetActive(true);
            MonoInstance<GameStateController>.instance.pauseGame();
        }
    }

    public override void reset()
    {
        base.reset();
        // Refills the round count to the configured maximum.
        remainAmounts = property_amounts;
    }

    public override void show()
    {
        base.show();

        UIPlaying.instance.enableSecondMagazine(false); 
        if (state == EmitterState.LOADING)
        {
            // Time spent hidden still counts toward the reload. Example: 0.4 s loaded, 0.8 s
            // hidden and a rate of 1.0 gives 1.2, so the weapon is ready at once.
            timeFlag = timeFlag + (Time.time - hideTime);
            if (timeFlag > property_rate)
            {
                emitterInput.enableInput();
                changeState(EmitterState.NULL);
            }
            else
            {
                emitterInput.disableInput();
                MonoInstance<WeaponReloadView>.instance.show();
            }
        }
		else if(remainAmounts > 0)
		{
		   emitterInput.enableInput();
		}

        UIPlaying.instance.updateMagazine(remainAmounts, property_amounts);
    }

    void Start()
    {
        init();
    }

    void Update()
    {
        if (state == EmitterState.LOADING)
        {
            timeFlag += Time.deltaTime;

            // Reload ends once the accumulated time exceeds property_rate; then input returns and
            // the reload view closes.
            if (timeFlag > property_rate)
            {
                emitterInput.enableInput();
                changeState(EmitterState.NULL);
                MonoInstance<WeaponReloadView>.instance.hide();
            }
        }
    }
}
