using UnityEngine;
using System.Reflection;

/// <summary>
/// Base of the weapons that EmitterInput drives, and itself the machine gun: while the fire button
/// is held it shoots property_rate bullets a second along the view, from a magazine of
/// property_magazineSize bullets that reloads in loadingTime. A hidden weapon's object is inactive,
/// so time spent hidden is added on show (hideTime).
/// </summary>
public class Emitter : MonoBehaviour
{
	public static bool isbuybullet = false;

	public EmitterInput emitterInput;
	public EmitterState state = EmitterState.NULL;
	public bool isInit = false;

	public float timeFlag = 0;
	public float loadingTime = 2.0f;
	public float hideTime = 0;

	public float property_damage = 1;
	public float property_rate = 8;
	public float property_magazineSize = 30;
	public float property_accuracy = 0.9f;
	public float property_attackRange = 100;

	/// <summary>
	/// Widest angle in degrees a bullet leaves the view's centre at accuracy 0.
	/// </summary>
	public float maxSpreadAngle = 6.0f;

	private int remainBullets;
	private bool isTriggerPressed = false;
	private float shootTimeFlag = 0;

	private bool isGun
	{
		get { return GetType() == typeof(Emitter); }
	}

	public void changeState(EmitterState newState)
	{
		state = newState;
	}

	public virtual void forceEmit()
	{
	}

	/// <summary>
	/// The weapon's full ammo: the great weapons' property_amounts, the gun's magazine.
	/// </summary>
	public virtual int getPropertyAmounts()
	{
		FieldInfo field = GetType().GetField("property_amounts");
		if (field != null && field.FieldType == typeof(int))
		{
			return (int)field.GetValue(this);
		}
		return Mathf.RoundToInt(property_magazineSize);
	}

	public virtual void hide()
	{
		hideTime = Time.time;
		isTriggerPressed = false;
		if (isGun && state == EmitterState.EMITING)
		{
			changeState(EmitterState.NULL);
		}
		// the next weapon shows the reload view again if it is loading
		MonoInstance<WeaponReloadView>.instance.hide();
		gameObject.SetActive(false);
	}

	protected virtual void init()
	{
		if (!isInit)
		{
			isInit = true;
			if (GameController.isPropertyGetFromDataStore)
			{
				WeaponProperty pro = GameController.getCurrentGunProperty();
				property_damage = pro.damage;
				property_rate = pro.rate;
				property_magazineSize = pro.magazineSize;
				property_accuracy = pro.accuracy;
				// gun rows that give no attack range keep the field's
				if (pro.attackRange > 0)
				{
					property_attackRange = pro.attackRange;
				}
			}
			remainBullets = Mathf.RoundToInt(property_magazineSize);
		}
	}

	public virtual void onAddAmmo(int count)
	{
	}

	public virtual void onEndPersistEmit()
	{
		isTriggerPressed = false;
		if (isGun && state == EmitterState.EMITING)
		{
			changeState(EmitterState.NULL);
		}
	}

	public virtual void onSingleEmit()
	{
		if (isGun && state == EmitterState.NULL)
		{
			if (remainBullets > 0)
			{
				shoot();
			}
			else
			{
				startReload();
			}
		}
	}

	/// <summary>
	/// The first bullet leaves at once, the next ones at the fire rate while the button is held.
	/// </summary>
	public virtual void onStartPersistEmit()
	{
		if (!isGun)
			return;

		isTriggerPressed = true;
		if (state == EmitterState.NULL)
		{
			if (remainBullets > 0)
			{
				changeState(EmitterState.EMITING);
				shootTimeFlag = 0;
				shoot();
			}
			else
			{
				startReload();
			}
		}
	}

	public virtual void reload()
	{
		if (isGun && state != EmitterState.LOADING && remainBullets < Mathf.RoundToInt(property_magazineSize))
		{
			startReload();
		}
	}

	public virtual void reset()
	{
		changeState(EmitterState.NULL);
		timeFlag = 0;
		isTriggerPressed = false;
		if (isGun)
		{
			remainBullets = Mathf.RoundToInt(property_magazineSize);
		}
	}

	public virtual void show()
	{
		if (!gameObject.activeSelf)
		{
			gameObject.SetActive(true);
		}
		init();

		if (isGun)
		{
			UIPlaying.instance.enableSecondMagazine(false);
			if (state == EmitterState.LOADING)
			{
				timeFlag += Time.time - hideTime;
				if (timeFlag > loadingTime)
				{
					finishReload();
				}
				else
				{
					emitterInput.disableInput();
					MonoInstance<WeaponReloadView>.instance.show();
				}
			}
			else
			{
				changeState(EmitterState.NULL);
				emitterInput.enableInput();
				MonoInstance<WeaponReloadView>.instance.hide();
			}
			UIPlaying.instance.updateMagazine(remainBullets, property_magazineSize);
		}
	}

	private void finishReload()
	{
		remainBullets = Mathf.RoundToInt(property_magazineSize);
		timeFlag = 0;
		changeState(isTriggerPressed ? EmitterState.EMITING : EmitterState.NULL);
		shootTimeFlag = 0;
		emitterInput.enableInput();
		MonoInstance<WeaponReloadView>.instance.hide();
		UIPlaying.instance.updateMagazine(remainBullets, property_magazineSize);
	}

	private void shoot()
	{
		remainBullets--;

		Transform cameraTrans = Camera.main.transform;
		float spread = Mathf.Tan((1 - Mathf.Clamp01(property_accuracy)) * maxSpreadAngle * Mathf.Deg2Rad);
		Vector3 shootDirection = (cameraTrans.forward + Random.insideUnitSphere * spread).normalized;

		RaycastHit hitInfo;
		CollideObject target = CollideObject.raycast(cameraTrans.position, shootDirection, property_attackRange, out hitInfo);
		if (target != null)
		{
			target.dieType = ZombieDieType.GUN;
			target.onBulletHit(hitInfo.point, property_damage);
		}
		MonoInstance<GameStateController>.instance.onShoot(target != null);

		if (MonoInstance<MuzzleFlash>.instance != null)
		{
			MonoInstance<MuzzleFlash>.instance.flash();
		}

		UIPlaying.instance.updateMagazine(remainBullets, property_magazineSize);
		if (remainBullets <= 0)
		{
			MonoInstance<TutorialController>.instance.onUseOffBullet();
			startReload();
		}
	}

	private void startReload()
	{
		timeFlag = 0;
		changeState(EmitterState.LOADING);
		emitterInput.disableInput();
		MonoInstance<WeaponReloadView>.instance.show();
	}

	private void LateUpdate()
	{
		if (!isGun)
			return;

		if (state == EmitterState.EMITING)
		{
			shootTimeFlag += Time.deltaTime;
			float interval = 1.0f / Mathf.Max(property_rate, 0.1f);
			while (shootTimeFlag >= interval && state == EmitterState.EMITING)
			{
				shootTimeFlag -= interval;
				shoot();
			}
		}
		else if (state == EmitterState.LOADING)
		{
			timeFlag += Time.deltaTime;
			if (timeFlag > loadingTime)
			{
				finishReload();
			}
		}
	}
}
