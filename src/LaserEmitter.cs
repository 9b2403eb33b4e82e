/*
 * Runs a laser weapon whose ammo has two levels: a count of spare magazines and the seconds of
 * beam left in the loaded one. Starting a persistent emit shows the beam. Update then drains the
 * loaded magazine each frame. When it empties, Update either starts a timed reload that spends one
 * spare or stops with an out-of-ammo hint. Reloads count time in timeFlag against loadingTime and
 * keep input disabled until done. They also carry on across hide and show by adding the time spent
 * hidden. onAddAmmo adds spares under a cap and redraws both magazine displays.
 */
using UnityEngine;

public class LaserEmitter : Emitter
{
    public float property_damage = 40;

    public int property_amounts = 100;//弹药总量，及一个弹药盒的弹药数

    public float property_magazineSize = 5;//弹药盒中弹药总量，单位：时间

    public float property_attackWidth = 0.5f;
    	//攻击宽度

    public Laser laser;
    
    /// <summary>
    /// Spare magazines; each reload, manual or automatic, spends one before the wait starts.
    /// </summary>
    private int remainAmounts;

    /// <summary>
    /// Seconds of beam left in the loaded magazine; Update drains it while emitting and floors it
    /// at 0.
    /// </summary>
    private float remainMagazineSize;
    
    public override void hide()
    {
        base.hide(); 
        // Only an active beam is stopped; a reload keeps its LOADING state so show can resume it.
        if (state == EmitterState.EMITING)
        {
            laser.hide();
            changeState(EmitterState.NULL);
        }
    }

    protected override void init()
    {
        if (!isInit)
        {
            isInit = true;

            // Data-store values replace the inspector values once, since isInit guards the whole
            // block.
            if (GameController.isPropertyGetFromDataStore)
            {
                WeaponProperty lprop = GameController.getRocketProperty(GreatWeaponType.LASER);
                property_damage = lprop.damage;
                property_amounts = lprop.amounts;
                property_magazineSize = lprop.magazineSize;
                property_attackWidth = lprop.damgeRadius;
            }
            remainAmounts = property_amounts;
            remainMagazineSize = property_magazineSize;
            isbuybullet = false;
        }
    }

    public override void onAddAmmo(int count)
    {
        if (remainAmounts <= 0)
        {
            // Magazine empty, no spares and no reload under way (a reload refills it): take one of
            // the new magazines straight into the gun, e.g. count 3 leaves 2 spares and a full
            // magazine.
            if(state != EmitterState.LOADING && Mathf.Abs(remainMagazineSize) < 0.0001f)
            {
                
                remainAmounts += count;
                if (remainAmounts > 0)
                    remainAmounts--;
                remainMagazineSize = property_magazineSize;

            }
            else
                remainAmounts += count;
        }
        else
            remainAmounts += count;


        // Caps the spares: with property_amounts 100, 98 plus 5 becomes 100; in bought-ammo mode
        // the cap is 10.
        if (remainAmounts > (isbuybullet ? 10 : property_amounts))
        {	
			if (!isbuybullet){
				remainAmounts = property_amounts;
			}
			else{
				remainAmounts = 10;
			}				
        }
		
        // Interface is refreshed only while this emitter is the one bound to the input; a
        // reload in progress keeps the input off until it ends.
        if ( emitterInput != null && emitterInput.emitter == this )
        {
            if (state != EmitterState.LOADING)
                emitterInput.enableInput();

            float magazinesize;
            if (!isbuybullet)
            {
                magazinesize = property_amounts;
            }
            else
            {
                magazinesize = 10;
            }
            UIPlaying.instance.updateMagazine(remainAmounts, magazinesize);
            UIPlaying.instance.updateSecondMagazine(remainMagazineSize, property_magazineSize);
        }
    }

    public override void onEndPersistEmit()
    {
        // Releasing during a reload leaves the state alone; the reload itself ends in Update or
        // show.
        if (state == EmitterState.LOADING) return;
        laser.hide();
        changeState(EmitterState.NULL);
        
        MonoInstance<AudioController>.instance.stop(AudioType.LASER);

    }
    public override void onStartPersistEmit()
    {
        // Firing is refused only when spares and the loaded magazine are both empty; the
        // out-of-ammo panel opens and the game pauses.
        if (remainAmounts <= 0 && remainMagazineSize <= 0)
        {
            UIPlaying.instance.uiGetter.norocketbulletobj.SetActive(true);
            MonoInstance<GameStateController>.instance.pauseGame();
            return;
        }

        laser.show();
        changeState(EmitterState.EMITING);

        MonoInstance<TaskSystem>.instance.onUseGreatWeapon();

        MonoInstance<AudioController>.instance.play(AudioType.LASER);
    }
    public override void reload()
    {
        if ( state != EmitterState.LOADING )
        {
            if (remainAmounts <= 0) return;

            // A magazine within 0.01 s of full is not reloaded, so no spare is spent for nothing.
            if ( Mathf.Abs(remainMagazineSize - property_magazineSize) < 0.01f ) return;
            laser.hide();
            remainAmounts--;
            emitterInput.disableInput();
            // timeFlag counts seconds since the reload began; Update and show compare it with
            // loadingTime.
            timeFlag = 0;
            changeState(EmitterState.LOADING);
            MonoInstance<WeaponReloadView>.instance.show(); 

            MonoInstance<AudioController>.instance.stop(AudioType.LASER);
        }
        
    }

    public override void reset()
    {
        base.reset(); 
        remainAmounts = property_amounts;
        remainMagazineSize = property_magazineSize;
    }

    public override void show()
    {
        base.show(); 
        UIPlaying.instance.enableSecondMagazine (true);
        if ( state == EmitterState.LOADING )
        {
            // Adds the time spent hidden so the reload keeps running while another weapon is
            // shown; with loadingTime 2, 0.5 s done and 3 s hidden, 3.5 exceeds 2 and the magazine
            // refills at once.
            timeFlag += Time.time - hideTime;
            
                if ( timeFlag > loadingTime )
                {
                    remainMagazineSize = property_magazineSize;
                    emitterInput.enableInput();
                    timeFlag = 0;
                    changeState(EmitterState.NULL);
                }
                else
                {
                    emitterInput.disableInput();
                    MonoInstance<WeaponReloadView>.instance.show();
                }
        }
        else
        {
            timeFlag = 0;
            changeState(EmitterState.NULL);
            if (remainAmounts >= 0)
            {
                emitterInput.enableInput();
            }
            
        }
        UIPlaying.instance.updateMagazine(remainAmounts, isbuybullet ? 10 : property_amounts);
        UIPlaying.instance.updateSecondMagazine(remainMagazineSize, property_magazineSize);
    }
    private void Start()
    {
        init();
    }
    private void Update()
    {
        switch (state)
        {
            case EmitterState.EMITING:
                // With the default magazine of 5, the beam lasts 5 seconds of held fire before
                // this branch empties it.
                remainMagazineSize -= Time.deltaTime;
                if ( remainMagazineSize < 0 )
                {
                    remainMagazineSize = 0;
                    // With no spare, the beam stops and a hint shows; the next start attempt then
                    // meets the empty check in onStartPersistEmit.
                    if (remainAmounts <= 0)
                    {
                        changeState(EmitterState.NULL);
                        MonoInstance<InfoHintController>.instance.showTxt(GameTextDes.Instance.text_no_ammo, InfoHintController.DEFAULT_SHOW_TIME);
                    } else
                    {
                        emitterInput.disableInput();
                        timeFlag = 0;
                        changeState(EmitterState.LOADING);
                        MonoInstance<WeaponReloadView>.instance.show();                        
                        remainAmounts--;
                    }
                    
                    laser.hide();
                    MonoInstance<AudioController>.instance.stop(AudioType.LASER);
                }
                UIPlaying.instance.updateSecondMagazine(remainMagazineSize, property_magazineSize);
                break;
            case EmitterState.LOADING:
                // Reload progress per frame; once past loadingTime the magazine refills, input
                // returns and both displays are redrawn.
                timeFlag += Time.deltaTime;
                if ( timeFlag > loadingTime )
                {
                    remainMagazineSize = property_magazineSize;
                    emitterInput.enableInput();
                    timeFlag = 0;
                    changeState(EmitterState.NULL);
                    UIPlaying.instance.updateSecondMagazine(remainMagazineSize, property_magazineSize);
                    float magazinesize;
                    if (!isbuybullet)
                    {
                        magazinesize = property_amounts;
                    }
                    else
                    {
                        magazinesize = 10;
                    }
                    UIPlaying.instance.updateMagazine(remainAmounts, magazinesize);
                    MonoInstance<WeaponReloadView>.instance.hide();                    
                }
                break;
        }
    }
}
