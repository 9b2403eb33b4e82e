/// <summary>
/// Holds the settings of one tutorial step and serves them from a static table keyed by tutorial
/// type. Each TutorialData bundles a description text, a pause flag, the operation and highlight
/// kinds, two linked tutorial types, and show and hide times; the full constructor caps both times.
/// TutorialDataGetter builds its table once, when the class is first initialized, and reads every
/// text from GameTextDes.Instance at that moment. getTutorialData casts the requested TutorialType
/// to int and uses the result directly as the array index, so each entry's position must match the
/// numeric value of its enum member.
/// </summary>
public class TutorialData
{
    /// <summary>
    /// Holds the text read from GameTextDes.Instance when the entry was built; later changes to
    /// that source do not reach this field.
    /// </summary>
    public string describe;
    public bool isPause;
    public TutorialOperationType operationType;
    public TutorialHighlightType highlightType;
    /// <summary>
    /// Both linked fields are TutorialType values, so they point at other entries of the same table
    /// by enum value.
    /// </summary>
    public TutorialType nextTutorial;
    public TutorialType needAfterTutorial;
    /// <summary>
    /// Capped at 0.8 by the full constructor; the parameterless constructor leaves it at 0.
    /// </summary>
    public float showTime;
    /// <summary>
    /// Capped at 0.5 by the full constructor, so table entries that pass 1 end up at 0.5, while
    /// those that pass 0.2 or 0.3 keep their value.
    /// </summary>
    public float hideTime;
    /// <summary>
    /// Leaves every field at its default (null text, false, enum zero values, zero times) and
    /// applies no capping.
    /// </summary>
    public TutorialData()
    {
    }
    /// <summary>
    /// Copies each argument into its field, then caps the two times. Only an upper limit is
    /// applied, so a negative time passes through unchanged.
    /// </summary>
    public TutorialData(string _describe, bool _isPause, TutorialOperationType _operationType, TutorialHighlightType _highlightType, TutorialType _nextTutorial, TutorialType _needAfterTutorial, float _showTime, float _hideTime)
    {
        describe = _describe;
        isPause = _isPause;
        operationType = _operationType;
        highlightType = _highlightType;
        nextTutorial = _nextTutorial;
        needAfterTutorial = _needAfterTutorial;
        showTime = _showTime;
        hideTime = _hideTime;

        // Example: an argument of 1 becomes 0.5, while 0.3 stays 0.3.
        if (hideTime > 0.5F)
            hideTime = 0.5F;

        // Example: the table passes 1 for every showTime, which becomes 0.8 here; a value of
        // exactly 0.8 is kept as is.
        if (showTime > 0.8F)
            showTime = 0.8F;
    }
}

/// <summary>
/// Static lookup from TutorialType to the shared TutorialData entries; it has no instance state.
/// </summary>
public class TutorialDataGetter
{
    /// <summary>
    /// Ordered by TutorialType numeric value: the entry at position n is what getTutorialData
    /// returns for the enum member whose value is n. Inserting or reordering entries without
    /// changing the enum the same way shifts every later lookup. Building this array reads
    /// GameTextDes.Instance, so that instance must be available the first time this class is
    /// accessed.
    /// </summary>
    static TutorialData[] tutorialDataList = new TutorialData[] { 
        //======road controll========
        new TutorialData(GameTextDes.Instance.text_tutorial_road_start, false, TutorialOperationType.TAP_SCEEN, TutorialHighlightType.NULL, TutorialType.H_CHOOSE_CONTROL, TutorialType.NULL_STAR, 1, 1),
        new TutorialData(GameTextDes.Instance.text_tutorial_press_start, true, TutorialOperationType.BUTTON_CLICK, TutorialHighlightType.PRESS_BUTTON, TutorialType.NULL_STAR, TutorialType.NULL_STAR, 1, 1),
        new TutorialData(GameTextDes.Instance.text_turorial_avoid_crash, true, TutorialOperationType.TAP_SCEEN, TutorialHighlightType.FINGER_DOWN, TutorialType.NULL_STAR, TutorialType.NULL_STAR, 1, 1),
        new TutorialData(GameTextDes.Instance.text_tutorial_standby_zombies, true, TutorialOperationType.TAP_SCEEN, TutorialHighlightType.FINGER_DOWN, TutorialType.NULL_STAR, TutorialType.NULL_STAR, 1, 1),
        new TutorialData(GameTextDes.Instance.text_tutorial_scrapeOff_zombies, true, TutorialOperationType.TAP_SCEEN, TutorialHighlightType.NULL, TutorialType.NULL_STAR, TutorialType.NULL_STAR, 1, 1),
        new TutorialData(GameTextDes.Instance.text_tutorial_nitro, true, TutorialOperationType.TAP_SCEEN, TutorialHighlightType.FINGER_DOWN, TutorialType.NULL_STAR, TutorialType.NULL_STAR, 1, 1),
        new TutorialData(GameTextDes.Instance.text_tutorial_weapon_ready, true, TutorialOperationType.BUTTON_CLICK, TutorialHighlightType.PRESS_BUTTON, TutorialType.NULL_STAR, TutorialType.NULL_STAR, 1, 1),
        new TutorialData(GameTextDes.Instance.text_crash_reudce_durability, true, TutorialOperationType.TAP_SCEEN, TutorialHighlightType.FINGER_UP, TutorialType.NULL_STAR, TutorialType.NULL_STAR, 1, 1),
        new TutorialData(GameTextDes.Instance.text_use_repair_pack, true, TutorialOperationType.BUTTON_CLICK, TutorialHighlightType.PRESS_BUTTON, TutorialType.NULL_STAR, TutorialType.H_HINT_CAR_COLLIDE, 1, 1),
        new TutorialData(GameTextDes.Instance.text_choose_contrl , false , TutorialOperationType.OTHER , TutorialHighlightType.NULL , TutorialType.H_PRESS_TO_START , TutorialType.NULL_STAR , 1 , 1),
        new TutorialData(GameTextDes.Instance.text_tilt, false, TutorialOperationType.TILT, TutorialHighlightType.NULL, TutorialType.NULL_STAR, TutorialType.NULL_STAR, 1, 1),
        new TutorialData(GameTextDes.Instance.text_use_button_direction, false, TutorialOperationType.BUTTON_CLICK, TutorialHighlightType.PRESS_BUTTON, TutorialType.NULL_STAR, TutorialType.NULL_STAR, 1, 1),
	
        //========================================game start==========================
        new TutorialData(GameTextDes.Instance.text_welcome , false , TutorialOperationType.TAP_SCEEN , TutorialHighlightType.NULL ,TutorialType.G_SWIPE_TURN_AROUND , TutorialType.NULL_STAR , 1 , 1),
        new TutorialData(GameTextDes.Instance.text_slide_around , false , TutorialOperationType.FLICK , TutorialHighlightType.NULL ,TutorialType.G_PRESS_TO_START , TutorialType.NULL_STAR , 1 , 1),
        new TutorialData(GameTextDes.Instance.text_tutorial_press_start, false, TutorialOperationType.BUTTON_CLICK ,TutorialHighlightType.PRESS_BUTTON, TutorialType.NULL_STAR, TutorialType.NULL_STAR, 1 ,1),
        new TutorialData(GameTextDes.Instance.text_press_fire , false , TutorialOperationType.BUTTON_CLICK , TutorialHighlightType.PRESS_BUTTON ,TutorialType.G_HINT_ITEM , TutorialType.NULL_STAR , 1 , 1),
        new TutorialData(GameTextDes.Instance.text_press_fire , false , TutorialOperationType.NOTHING_BUT_WAIT , TutorialHighlightType.PRESS_BUTTON ,TutorialType.NULL_STAR , TutorialType.NULL_STAR , 1 , 1),
        new TutorialData(GameTextDes.Instance.text_tutorial_standby_zombies, false, TutorialOperationType.NOTHING_BUT_WAIT ,TutorialHighlightType.NULL, TutorialType.NULL_STAR, TutorialType.NULL_STAR , 1 , 1),
        new TutorialData(GameTextDes.Instance.text_damage_reduce_durability , false , TutorialOperationType.NOTHING_BUT_WAIT , TutorialHighlightType.FINGER_UP ,TutorialType.NULL_STAR , TutorialType.NULL_STAR , 1 , 1),
        new TutorialData(GameTextDes.Instance.text_use_fix_pack , true , TutorialOperationType.BUTTON_CLICK , TutorialHighlightType.PRESS_BUTTON ,TutorialType.G_HAND_GRENADE , TutorialType.NULL_STAR , 1 , 1),
        new TutorialData(GameTextDes.Instance.text_reload , false , TutorialOperationType.NOTHING_BUT_WAIT , TutorialHighlightType.NULL ,TutorialType.NULL_STAR , TutorialType.NULL_STAR , 1 , 1),        
        new TutorialData(GameTextDes.Instance.text_femail_zombie , false , TutorialOperationType.NOTHING_BUT_WAIT , TutorialHighlightType.NULL ,TutorialType.NULL_STAR , TutorialType.NULL_STAR , 1 , 1),
        new TutorialData(GameTextDes.Instance.text_fatzombie , false , TutorialOperationType.NOTHING_BUT_WAIT , TutorialHighlightType.NULL ,TutorialType.NULL_STAR , TutorialType.NULL_STAR , 1 , 1),
        new TutorialData(GameTextDes.Instance.text_highZombie , false , TutorialOperationType.NOTHING_BUT_WAIT , TutorialHighlightType.NULL ,TutorialType.NULL_STAR , TutorialType.NULL_STAR , 1 , 1),
        new TutorialData(GameTextDes.Instance.text_becareful , false , TutorialOperationType.NOTHING_BUT_WAIT , TutorialHighlightType.NULL ,TutorialType.NULL_STAR , TutorialType.NULL_STAR , 1 , 1),
        new TutorialData(GameTextDes.Instance.text_switch_weapons , true , TutorialOperationType.BUTTON_CLICK , TutorialHighlightType.PRESS_BUTTON ,TutorialType.NULL_STAR , TutorialType.NULL_STAR , 1 , 1),
        new TutorialData(GameTextDes.Instance.text_get_items , true , TutorialOperationType.TAP_SCEEN , TutorialHighlightType.FINGER_RIGHT ,TutorialType.G_HINT_BLOOD , TutorialType.NULL_STAR , 1 , 1),
        new TutorialData(GameTextDes.Instance.text_landmine , false , TutorialOperationType.OTHER , TutorialHighlightType.NULL ,TutorialType.G_SWITCH_WEAPON , TutorialType.NULL_STAR , 1 , 1),
        new TutorialData(GameTextDes.Instance.text_grenade , false , TutorialOperationType.OTHER , TutorialHighlightType.NULL ,TutorialType.G_LANDMIND , TutorialType.NULL_STAR , 1 , 1),
	    new TutorialData(GameTextDes.Instance.text_lost_durability , true , TutorialOperationType.TAP_SCEEN , TutorialHighlightType.FINGER_UP ,TutorialType.G_USE_ADD_HEALTH , TutorialType.NULL_STAR , 1 , 1),

        //=======star rewar lottery====
        new TutorialData(GameTextDes.Instance.text_star_reward, false, TutorialOperationType.TAP_SCEEN, TutorialHighlightType.FINGER_RIGHT, TutorialType.GET_THREE_STARS_LOTTERY, TutorialType.NULL_STAR, 1, 1),
        new TutorialData(GameTextDes.Instance.text_free_lottery, false, TutorialOperationType.BUTTON_CLICK, TutorialHighlightType.PRESS_BUTTON, TutorialType.NULL_STAR, TutorialType.GAME_COMPLETE, 1, 0.2f),
        new TutorialData(GameTextDes.Instance.text_show_chance_lottery, false, TutorialOperationType.TAP_SCEEN, TutorialHighlightType.FINGER_DOWN, TutorialType.LOTTERY_SLIDE_ROTATE, TutorialType.NULL_STAR, 1, 1),
        new TutorialData(GameTextDes.Instance.text_slide_fast, false, TutorialOperationType.OTHER, TutorialHighlightType.NULL, TutorialType.NULL_STAR, TutorialType.NULL_STAR, 1, 1),
        new TutorialData(GameTextDes.Instance.text_claim_reward, false, TutorialOperationType.BUTTON_CLICK, TutorialHighlightType.PRESS_BUTTON, TutorialType.NULL_STAR, TutorialType.NULL_STAR, 1, 1),

        //======rocket buy heavy machine guide start=====
        new TutorialData(GameTextDes.Instance.text_pay_for_lottery, false, TutorialOperationType.TAP_SCEEN, TutorialHighlightType.NULL, TutorialType.NULL_STAR, TutorialType.NULL_STAR, 1, 1),
        new TutorialData(GameTextDes.Instance.text_buy_vehivle, false, TutorialOperationType.TAP_SCEEN, TutorialHighlightType.NULL, TutorialType.ROCKET_VIEW_ENTER, TutorialType.NULL_STAR, 1, 1),
        new TutorialData(GameTextDes.Instance.text_manage_heavy_machine, false, TutorialOperationType.BUTTON_CLICK, TutorialHighlightType.PRESS_BUTTON, TutorialType.NULL_STAR, TutorialType.NULL_STAR, 1, 0.3f),
        new TutorialData(GameTextDes.Instance.text_give_freemoney, false, TutorialOperationType.BUTTON_CLICK, TutorialHighlightType.PRESS_BUTTON, TutorialType.ROCKET_BUY_BACK, TutorialType.NULL_STAR, 1, 1),
        new TutorialData(GameTextDes.Instance.text_get_heavyweapon, false, TutorialOperationType.BUTTON_CLICK, TutorialHighlightType.PRESS_BUTTON, TutorialType.NULL_STAR, TutorialType.NULL_STAR, 1, 1),

        //========misson ends endless open tutorial start==========
        new TutorialData(GameTextDes.Instance.text_new_mission, false, TutorialOperationType.BUTTON_CLICK, TutorialHighlightType.FINGER_DOWN, TutorialType.NULL_STAR, TutorialType.ROCKET_BUY_BACK, 1, 1),
        new TutorialData(GameTextDes.Instance.text_endlessmode, false, TutorialOperationType.BUTTON_CLICK, TutorialHighlightType.PRESS_BUTTON, TutorialType.NULL_STAR, TutorialType.NULL_STAR, 1, 0.3f),
        new TutorialData(GameTextDes.Instance.text_select_endless, false, TutorialOperationType.TAP_SCEEN, TutorialHighlightType.NULL, TutorialType.NULL_STAR, TutorialType.NULL_STAR, 1, 1),
        //==========night endless tutorial start==========
        new TutorialData(GameTextDes.Instance.text_night_intro, false, TutorialOperationType.TAP_SCEEN, TutorialHighlightType.NULL, TutorialType.OPEN_NIGHT_VISION, TutorialType.NULL_STAR, 1, 1),
        new TutorialData(GameTextDes.Instance.text_night_vision_use, false, TutorialOperationType.BUTTON_CLICK, TutorialHighlightType.PRESS_BUTTON, TutorialType.NULL_STAR, TutorialType.NULL_STAR, 1, 1),
        
    };

    /// <summary>
    /// Returns the shared table object itself, not a copy, so a caller that changes its fields
    /// changes them for every later lookup of the same type.
    /// </summary>
    public static TutorialData getTutorialData(TutorialType type)
    {
        int index = (int)type;
        // Guards both ends: a negative cast value, or one at or past the table length, falls
        // through to null.
        if (index >= 0 && index < tutorialDataList.Length)
        {
            return tutorialDataList[index];
        }

        // Callers must handle null for any type that has no table entry.
        return null;
    }
}
