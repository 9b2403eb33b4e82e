/*
 * Runs the shockwave weapon: it counts ammo, triggers the ShockWave effect and applies a reload
 * pause during which input is off. onSingleEmit spends a charge only while no shock is running. It
 * sets clickToShock on the wave and enters LOADING unless that was the last charge. Update, and
 * show for the time spent hidden, advance timeFlag to loadingTime and then re-enable input. Stats
 * come from the data store when GameController.isPropertyGetFromDataStore is set, and init then
 * passes the damage radius to the wave.
 */
using UnityEngine;

public class ShockWaveEmitter : Emitter {
	public ShockWave shockWave;

	public float property_damage = 20;
	public float property_controlTime = 2;
	public int	property_amounts = 100;
	public float property_damageRadius = 15;
	/// <summary>
	/// Charges left. They are capped at property_amounts, or at 10 while isbuybullet is set.
	/// </summary>
	int remainAmounts;		//备弹量

	public override void forceEmit () { //使用按钮模拟发射
		shockWave.clickToShock = true;
		MonoInstance<CameraController>.instance.shakeExplode(false);
	}

	public override void hide() {
		base.hide();
		MonoInstance<AttackRange>.instance.hide();
	}

	protected override void init() {
		if(!isInit) {
			isInit = true;
			if(GameController.isPropertyGetFromDataStore) {
				WeaponProperty info = GameController.getRocketProperty(GreatWeaponType.SHOCK_WAVE);
				property_damage = info.damage;
				property_amounts = info.amounts;
				property_controlTime = info.controlTime;
				property_damageRadius = info.damgeRadius;
			}
			remainAmounts = property_amounts;
			shockWave.init();
		}
	}

	public override void onAddAmmo(int count) {
		remainAmounts += count;
		// Caps the refill. For example, 95 + 10 with a cap of 100 ends at 100, and with
		// isbuybullet set any total above 10 drops to 10.
		if (remainAmounts > (isbuybullet ? 10 : property_amounts)) 
        {
			 if(!isbuybullet)
			 {
			 	remainAmounts = property_amounts;
			 }
			 else
			 {
			 	remainAmounts= 10;
			 }
		}

        // The input and the magazine UI are refreshed only when this emitter owns the current
        // input.
        if (emitterInput != null && emitterInput.emitter == this)
        {
            emitterInput.enableInput();

			float magazineSize = 0.0f;
			if(!isbuybullet)
			{
				magazineSize = property_amounts;
			}
			else
			{
				magazineSize = 10.0f;
			}

            UIPlaying.instance.updateMagazine(remainAmounts, magazineSize);
        }
	}

	public override void onSingleEmit () {

		if (!shockWave.isShocking) {
			if (remainAmounts > 0) {
				remainAmounts--;
				// Spending the last charge shows the no-ammo hint and skips the reload. The next
				// press then finds 0 charges and opens the buy dialog.
				if (remainAmounts <= 0) {
					MonoInstance<InfoHintController>.instance.showTxt(GameTextDes.Instance.text_no_ammo,InfoHintController.DEFAULT_SHOW_TIME);
					remainAmounts = 0;
				}
				else
				{
					this.timeFlag = 0;
					emitterInput.disableInput();
					changeState(EmitterState.LOADING);
					MonoInstance<WeaponReloadView>.instance.show();
				}
				float magazineSize = 0.0f;
				if(!isbuybullet)
				{
					magazineSize = property_amounts;
				}
				else
				{
					magazineSize = 10.0f;
				}
				UIPlaying.instance.updateMagazine(remainAmounts, magazineSize);

				if(!shockWave.isShocking) {
					shockWave.clickToShock = true;
                    MonoInstance<TaskSystem>.instance.onUseGreatWeapon();
					MonoInstance<AudioController>.instance.play(AudioType.SHOCK_WAVE);
				}
				MonoInstance<CameraController>.instance.shakeExplode(false);
			}
			else
			{
				//没子弹了,出现买子弹的对话框
				UIPlaying.instance.uiGetter.norocketbulletobj.SetActive(true);
				// The game stays paused while the buy dialog is shown.
				MonoInstance<GameStateController>.instance.pauseGame(); // 暂停游戏
			}
		}
	}

	public override void reset() { //重置弹药
		base.reset();
		remainAmounts = property_amounts;
	}

	public override void show() {
		base.show();
		UIPlaying.instance.enableSecondMagazine(false);

		if(state == EmitterState.LOADING) {
			// Credits the time since hideTime to the reload, so a weapon hidden for longer than
			// loadingTime comes back ready.
			timeFlag += Time.time - hideTime;
			if(timeFlag > loadingTime) {
				emitterInput.enableInput();
				changeState(EmitterState.NULL);
			}
			else {
				emitterInput.disableInput();
				MonoInstance<WeaponReloadView>.instance.show();
			}
		}
		else if(remainAmounts > 0) {
			emitterInput.enableInput();
		}
		UIPlaying.instance.updateMagazine(remainAmounts, isbuybullet ? 10 : property_amounts);

		MonoInstance<AttackRange>.instance.show(property_damageRadius);
	}

	#region unity API
	void Start () {
		init();
	}
	
	void Update () {
		if(state == EmitterState.LOADING) {
			timeFlag += Time.deltaTime;
			if(timeFlag > loadingTime) {
				timeFlag = 0;
				emitterInput.enableInput();
				changeState(EmitterState.NULL);
				MonoInstance<WeaponReloadView>.instance.hide();
			}
		}

	}
	#endregion
}
