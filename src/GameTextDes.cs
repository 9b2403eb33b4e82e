/*
 * Holds the game's display strings as public fields set on one scene object, plus string arrays
 * for props, loading tips, task names and highway names. Awake keeps the first copy and destroys
 * any later duplicate, and that copy survives scene loads. The static Instance property searches
 * the scene if it is read before any Awake has run. Callers read the fields directly; for example,
 * GameStateSaveMe appends a level number to text_tile_mission.
 */
using UnityEngine;

public class GameTextDes : MonoBehaviour
{
    public string[] nameprop;
    /// <summary>
    /// Unity serializes these public fields from the scene, so the inspector values replace these
    /// initializers when the object loads. Fields without an initializer start as null.
    /// </summary>
    public string text_savemebag = string.Empty;
    public string text_saveme = string.Empty; 
    public string text_tile_tip = string.Empty; 
    public string text_tile_mission = string.Empty;
    public string text_tutorial_road_start;
    public string text_tutorial_press_start;
    public string text_turorial_avoid_crash;
    public string text_tutorial_standby_zombies;
    public string text_tutorial_scrapeOff_zombies;
    public string text_tutorial_nitro;
    public string text_tutorial_weapon_ready;
    public string text_crash_reudce_durability;
    public string text_use_repair_pack;
    public string text_choose_contrl;
    public string text_tilt;
    public string text_use_button_direction;
    public string text_welcome; 
    public string text_title_lv = string.Empty;
    public string text_title_th = string.Empty;
    public string text_title_wave = string.Empty;
    public string text_title_best = string.Empty;
    public string text_title_meters = string.Empty;
    public string text_title_km = string.Empty;
    public string text_title_fillup = string.Empty;
    public string text_title_upgrade = string.Empty;
    public string text_title_sureBuy = string.Empty;
    public string text_title_nocash = string.Empty;
    public string text_title_resetConfirm = string.Empty;
    public string text_slide_around;
    public string text_press_fire;
    public string text_damage_reduce_durability;
    public string text_use_fix_pack;
    public string text_reload;
    public string text_femail_zombie;
    public string text_fatzombie;
    public string text_highZombie;
    public string text_becareful;
    public string text_switch_weapons; 
    public string text_get_items;		
    public string text_landmine;		
    public string text_grenade;	
    public string text_lost_durability; 
    public string text_complete_mission = string.Empty;
    public string text_star_reward; 
    public string text_free_lottery; 
    public string text_show_chance_lottery; 
    public string text_slide_fast; 
    public string text_claim_reward; 
    public string text_pay_for_lottery; 
    public string text_buy_vehivle; 
    public string text_manage_heavy_machine; 
    public string text_give_freemoney; 
    public string text_get_heavyweapon; 
    public string text_new_mission; 
    public string text_endlessmode; 
    public string text_select_endless; 
    public string text_spend = string.Empty;
    public string text_get_immed = string.Empty;
    public string text_initial_price = string.Empty;
    public string text_complete_end = string.Empty;
    public string text_night_intro; 
    public string text_night_vision_use; 
    /// <summary>
    /// Array fields are also filled from the scene; nothing here checks their length before use.
    /// </summary>
    public string[] loading_tips; 
    public string[] taskNameList; 
    public string text_durability = string.Empty;
    public string text_gravity = string.Empty;
    public string text_alerter = string.Empty;
    public string text_nitroCap = string.Empty;
    public string text_ammocap = string.Empty;
    public string text_magsize = string.Empty;
    public string text_power = string.Empty;
    public string text_range = string.Empty;
    public string text_atkrange = string.Empty;
    public string text_fireRate = string.Empty;
    public string text_accu = string.Empty;
    public string text_ctrlTime = string.Empty;
    public string text_curWave;
    public string text_last_wave; 
    public string text_stage_start; 
    public string text_stage_end; 
    public string text_wave_clear; 
    public string text_mission_complete; 
    public string text_bonus; 
    public string text_no_ammo; 
    public string text_no_target; 
    public string text_distance; 
    public string[] text_highway;  
    public string text_remainTimes; 
    public string text_day; 
    public string text_reveived_daily; 
    public string text_aa; 
    public string text_bb; 
    public string endGameUnlockHint_Gun; 
    public string endGameUnlockHint_Rocket;
    public string endGameUnlockHint_Car; 
    public string speedup_f; 
    public string speedup_b; 

    /// <summary>
    /// Backing field for Instance, set either by Awake or by the lazy lookup in the getter.
    /// </summary>
    private static GameTextDes _instance = null;
    void Awake()
    {
        // A second copy, for example one in a newly loaded scene, destroys its whole GameObject,
        // so Instance keeps returning the first one. The kept copy passes itself to
        // DontDestroyOnLoad, which Unity applies to the root object.
        if (_instance != null && _instance != this) Destroy(gameObject);
        else { _instance = this; DontDestroyOnLoad(this); }
    }
    void Start()
    {

    }

    void Update()
    {

    }
    public static GameTextDes Instance
    {
        get
        {
            if (_instance == null)
            {
                // FindObjectOfType searches only active objects. A found result is cached, but if
                // none exists the field stays null and every later read searches again.
                _instance = FindObjectOfType(typeof(GameTextDes)) as GameTextDes;
            }
            return _instance;
        }
    }
}
