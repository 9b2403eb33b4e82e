/*
 * Drives the mission-complete panel. It stores the run's totals, task results and star count, then
 * plays a timed queue of slide-in clips through AnimationHelper. After the clips' computed length,
 * Update counts every total up from zero over two seconds. show prepares the labels and either
 * resets them to zero or, once hasShowAnim is set, jumps straight to the final state through
 * forceShowResult. enableUpdate then calls startResultAnim, which builds the queue only while
 * hasShowAnim is false. onResultAnimEnd fires once both the clip queue and the count-up have
 * finished, whichever ends last.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIGameComplete : UIBase {

    /// <summary>
    /// Set by the first Awake and cleared in OnDestroy; a second instance only logs a warning and
    /// stays unregistered.
    /// </summary>
    public static UIGameComplete instance;
    private const float NUM_UPDATE_TIME = 2f; //数字增长动画时间
    /// <summary>
    /// Index in resultAnims of the distance row; that row is hidden and left out of the clip queue
    /// when isShowDistance is false.
    /// </summary>
    private const int DISTANCE_INDEX = 2;
    public delegate void OnAnimEvent();
    /// <summary>
    /// Raised from startResultAnim right after the queue is started.
    /// </summary>
    public OnAnimEvent onResultAnimStart;
    /// <summary>
    /// Raised by whichever of onInternalResultAnimAllEnd or the count-up in Update finishes second.
    /// </summary>
    public OnAnimEvent onResultAnimEnd;

    public UIGameCompleteGetter uiGetter;
    public GameObject Propbag;
    
    public bool isShowDistance = true;
    /// <summary>
    /// Once true, show skips the animated reveal and calls forceShowResult; it is set when the
    /// queue ends, when the result is forced, and in hideImp.
    /// </summary>
    public bool hasShowAnim=false;

    /// <summary>
    /// When true, show displays one lottery less than GameData.remainRotateTableCount and enables
    /// the free-lottery image at zero alpha; hide clears it.
    /// </summary>
    public bool willShowFreeLottery=false;
    public static bool iscrazybag = false;

    //成功战绩信息
    public int currentMission;
    private AnimationHelper animationHelper;
    /// <summary>
    /// Seconds that Update waits, counted in timeFlag, before the count-up begins; computed in
    /// startResultAnim.
    /// </summary>
    private float updateNumDelayTime;
    /// <summary>
    /// Shared timer: it first measures the delay, then, after being zeroed, the count-up progress.
    /// </summary>
    private float timeFlag;

    private string[] taskProgressStrs;
    private string[] taskNames;
    private bool[] taskCompleteFlags;
    private int starCount;

    private int distance;
    private int killed;
    private int moneyAdd;
    private int healthBagAdd;
    private int handGrenadeAdd;
    private int landmineAdd;

    /// <summary>
    /// isNumUpEnd and isAnimEnd let the two finishing paths detect which one ends last.
    /// </summary>
    private bool isNumUpEnd = false;
    private bool isAnimEnd = false;
    private bool isNumUpdating = false;
    /// <summary>
    /// False means Update's delay timer is running; startResultAnim clears it, while
    /// forceShowResult and hideImp set it to stop counting.
    /// </summary>
    private bool hasNumUpdateDelayOver = false;

    //custom method--------------------------------------//
    public void Awake() {
        if (UIGameComplete.instance != null && UIGameComplete.instance != this) {
            Debug.LogWarning(UIGameComplete.instance.name + " instance should be singleton!");
        } else {
            UIGameComplete.instance = this;
            // Only the registered instance builds its helper, passing the per-clip start callback
            // and the all-clips-finished callback.
            animationHelper = new AnimationHelper(onInternalResultAnimStart, onInternalResultAnimAllEnd);
        }
    }

    public override void enableUpdate() {
        base.enableUpdate();
        // Places every task and result row at local x = -800 before startResultAnim queues their
        // clips; this is skipped once the reveal has been shown.
        if (!hasShowAnim) {
            for (int i = 0; i < uiGetter.taskAnims.Length; i++) {
                uiGetter.taskAnims[i].transform.localPosition = new Vector3(-800f, 0f, 0f);
            }
            for (int i = 0; i < uiGetter.resultAnims.Length; i++) {
                uiGetter.resultAnims[i].transform.localPosition = new Vector3(-800f, 0f, 0f);
            }
        }
        startResultAnim();
    }

    public void forceShowResult() {
        // Jumps the count-up to its end: t = 1 writes each total exactly.
        lerpResultNum(1f);
        for (int a = 0; a < uiGetter.taskAnims.Length; a++) {
            uiGetter.taskAnims[a].transform.localPosition = Vector3.zero;
        }
        for (int i = 0; i < uiGetter.resultAnims.Length; i++) {
            uiGetter.resultAnims[i].transform.localPosition = Vector3.zero;
        }
        for (int i = 0; i < uiGetter.imgResultIcons.Length; i++) {
            uiGetter.imgResultIcons[i].color = new Color(1f, 1f, 1f, 1f);
        }
        for (int i = 0; i < uiGetter.txtResultNums.Length; i++) {
            uiGetter.txtResultNums[i].color = new Color(1f, 1f, 1f, 1f);
        }

        // The star loops index up to 3, so imgStars and imgStarWaves need three entries and
        // starCount must be between 0 and 3. Earned stars become fully visible at scale 1, the
        // rest are disabled, and all waves are turned off.
        for (int i = 0; i < starCount; i++) {
            uiGetter.imgStars[i].enabled = true;
            uiGetter.imgStars[i].color = new Color(1f, 1f, 1f, 1f);
            uiGetter.imgStars[i].transform.localScale = new Vector3(1f, 1f, 1f);
            uiGetter.imgStarWaves[i].enabled = false;
        }
        for (int i = starCount; i < 3; i++) {
            uiGetter.imgStarWaves[i].enabled = false;
            uiGetter.imgStars[i].enabled = false;
        }
        // Clearing the queue and switching off both of Update's branches ends the reveal. The
        // NUM_UP sound is stopped in case the count-up was running.
        hasShowAnim=true;
        animationHelper.clear();
        hasNumUpdateDelayOver = true;
        isNumUpdating = false;
        MonoInstance<AudioController>.instance.stop(AudioType.NUM_UP);
        // Shows the full count, replacing the one-less value that show writes for a pending free
        // lottery.
        uiGetter.txtLotteryCount.text = GameData.remainRotateTableCount.ToString();
    }

    public override void hide() {
        base.hide();
        Platform.hideFeatureView();
        // Because this resets here, a later show only displays the free lottery if it is requested
        // again.
        willShowFreeLottery=false;
    }

    public override void hideImp() {
        base.hideImp();
        // Marks the reveal as done and stops any count-up, so showing the panel again goes
        // straight to forceShowResult.
        hasShowAnim=true;
        hasNumUpdateDelayOver = true;
        isNumUpdating = false;
        animationHelper.clear();
    }

    protected override void internalCreateUI() {
        // Instantiates the prefab under this object and caches its getter; the transform is then
        // reset to the parent's origin at unit scale.
        GameObject go = creator.createUI(this.transform, prefabName);
        if (go != null) {
            uiGetter = go.GetComponent<UIGameCompleteGetter>();
        }
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
    }

    protected override MonoBehaviour internalGetUIGetter() {
        return uiGetter;
    }

    protected override void internalSetUIGetterNull() {
        uiGetter = null;
    }

    /// <summary>
    /// t runs from 0 to 1. Every value is Lerp(0, total, t), rounded. Example: killed = 37 at t =
    /// 0.5 shows 18, since Mathf.RoundToInt(18.5) rounds to the even number. t above 1 is clamped
    /// by Mathf.Lerp.
    /// </summary>
    void lerpResultNum(float t) {
        updateDistance(Mathf.RoundToInt(Mathf.Lerp(0, distance, t)));        //行驶距离
        uiGetter.txtKilled.text = "击杀僵尸数         " + Mathf.RoundToInt(Mathf.Lerp(0, killed, t)).ToString();
        uiGetter.txtMoney.text = "获得金币数         " + Mathf.RoundToInt(Mathf.Lerp(0, moneyAdd, t));
        uiGetter.txtHealthBag.text = "x" + Mathf.RoundToInt(Mathf.Lerp(0, healthBagAdd, t));
        uiGetter.txtHandGrenade.text = "x" + Mathf.RoundToInt(Mathf.Lerp(0, handGrenadeAdd, t));
        uiGetter.txtLandmine.text = "x" + Mathf.RoundToInt(Mathf.Lerp(0, landmineAdd, t));
    }

    public void OnDestroy() {
        instance = null;
    }

    /// <summary>
    /// Called by AnimationHelper when the queue finishes. It fires onResultAnimEnd only if the
    /// count-up has already ended; otherwise Update fires it.
    /// </summary>
    private void onInternalResultAnimAllEnd() {
        isAnimEnd = true;
        if (isNumUpEnd) {
            if (onResultAnimEnd != null) {
                onResultAnimEnd();
            }
        }
        hasShowAnim = true;
    }
    /// <summary>
    /// Called by AnimationHelper as each queued clip starts. Clips that belong to a star container
    /// are skipped. When the starting clip is the lottery label's own clip, the label switches to
    /// the full remaining count.
    /// </summary>
    void onInternalResultAnimStart(AnimationState anim) {
        for (int i = 0; i < uiGetter.ojStarContainers.Length; i++) {
            if (uiGetter.ojStarContainers[i].animation[uiGetter.ojStarContainers[i].animation.clip.name] == anim) {
                continue;
            }
            if (uiGetter.txtLotteryCount.animation[uiGetter.txtLotteryCount.animation.clip.name] == anim) {
                uiGetter.txtLotteryCount.text = GameData.remainRotateTableCount.ToString();
            }
        }
    }

    protected override void onInternalUIInit() {
        base.onInternalUIInit();
    }

    /// <summary>
    /// Stores the totals that lerpResultNum animates from zero and, when the UI exists, writes zero
    /// placeholders; without a UI only the values are kept.
    /// </summary>
    public void refreshResultStat(int _distance, int _killed, int _moneyAdd, int _healthBagAdd, int _handGrenadeAdd, int _landmineAdd) {
        distance = _distance;
        killed = _killed;
        moneyAdd = _moneyAdd;
        healthBagAdd = _healthBagAdd;
        handGrenadeAdd = _handGrenadeAdd;
        landmineAdd = _landmineAdd;

        if (uiGetter != null) {
            uiGetter.txtDistance.text = "0M";
            uiGetter.txtKilled.text = "0";
            uiGetter.txtMoney.text = "+0";
            uiGetter.txtHealthBag.text = "x0";
            uiGetter.txtHandGrenade.text = "x0";
            uiGetter.txtLandmine.text = "x0";
        }
    }



    public void refreshTasks(string[] names, string[] progressStrs, bool[] completeFlags) {
        // Null names leave the previously cached arrays untouched, so show's call with never-set
        // arrays does nothing.
        if (names == null) {
            return;
        }
        taskNames = names;
        taskProgressStrs = progressStrs;
        taskCompleteFlags = completeFlags;

        if (uiGetter != null) {
            // Task i goes to slot i + 1 of txtTaskNames and imgTaskStars, so those arrays need
            // names.Length + 1 entries, and progressStrs and completeFlags need at least
            // names.Length. Slot 0 is never written here. The star sprite is chosen by the name of
            // the enabled or disabled texture.
            for (int i = 0; i < names.Length; i++) {
                uiGetter.txtTaskNames[i + 1].text = names[i] + " " + taskProgressStrs[i];
                if (completeFlags[i]) {
                    uiGetter.imgTaskStars[i + 1].spriteName = uiGetter.texStarEnable.name;
                }
                else {
                    uiGetter.imgTaskStars[i + 1].spriteName = uiGetter.texStarDisable.name;
                }
            }
        }
    }



    /// <summary>
    /// Read by show's reveal, forceShowResult and showStarAnim; their loops index three-element
    /// star arrays, so the value must stay within 0 to 3.
    /// </summary>
    public void setStarCount(int count) {
        starCount = count;
    }



     /// <summary>
     /// Coroutine that enables the next button's collider after a two-second wait; it has to be
     /// started with StartCoroutine.
     /// </summary>
     public IEnumerator boxdis() {
           yield return new WaitForSeconds(2f);
           uiGetter.btNext.GetComponent<BoxCollider>().enabled = true;
    }


    //refresh method
    public override void show() {
        // A direct three-star finish overrides the stored star count and grants the free lottery
        // before the base show runs.
        if (GameController.isDirectToOver && GameController.isResult3stars) {
            starCount = 3;
            willShowFreeLottery = true;
        }
        
        base.show();
        int nextMission = currentMission + 1;
        
        if (nextMission > 80) {
            nextMission = 80;
        }

        uiGetter.ojUnlockHint.SetActiveRecursively(false);
        uiGetter.ojNoUse.SetActiveRecursively(false);
        Platform.showFeatureView();
        if (willShowFreeLottery) {
            // The label starts one lower and becomes the full count when its clip starts or when
            // the result is forced.
            uiGetter.txtLotteryCount.text = (GameData.remainRotateTableCount - 1).ToString();
            uiGetter.imgFreeLottery.enabled = true;
            uiGetter.imgFreeLottery.color = new Color(0.5f, 0.5f, 0.5f, 0f);
        } else {
            uiGetter.txtLotteryCount.text = GameData.remainRotateTableCount.ToString();
            uiGetter.imgFreeLottery.enabled = false;
        }
        // A panel whose reveal already played is restored at its final state; otherwise the labels
        // go back to zero and the icons are made opaque for the coming reveal.
        if (hasShowAnim) {
            //------success
            forceShowResult();
        } else {
            //------enter 
            refreshResultStat(distance, killed, moneyAdd, healthBagAdd, handGrenadeAdd, landmineAdd);
            for (int i = 0; i < uiGetter.imgResultIcons.Length; i++) {
                uiGetter.imgResultIcons[i].color = new Color(1f, 1f, 1f, 1f);
            }
            for (int i = 0; i < uiGetter.txtResultNums.Length; i++) {
                uiGetter.txtResultNums[i].color = new Color(1f, 1f, 1f, 1f);
            }
        }
        // Re-applies the cached task texts; does nothing while no task names are stored.
        refreshTasks(taskNames, taskProgressStrs, taskCompleteFlags);

        if (!isShowDistance) {
            uiGetter.resultAnims[DISTANCE_INDEX].gameObject.SetActiveRecursively(false);
        }
    }

    public void showUnlockHint(string text) {
        // Null or one-character text is ignored, as is any call made before the UI exists.
        if (text != null && text.Length >= 2) {
            if (uiGetter != null) {
                uiGetter.ojUnlockHint.SetActiveRecursively(true);
                uiGetter.ojUnlockHint.animation.Play();
                uiGetter.txtUnlockHint.text = text;
            }
        }
    }
    public void Start() {
        base.Start();

    }
    /// <summary>
    /// Plays each earned star's container clip in turn. The GET_STAR sound comes after each
    /// one-second wait, so three stars sound at about 1, 2 and 3 seconds.
    /// </summary>
    IEnumerator showStarAnim() {
        for (int i = 0; i < starCount; i++) {
            uiGetter.ojStarContainers[i].SetActive(true);
            uiGetter.ojStarContainers[i].animation.Play();
            yield return new WaitForSeconds(1f);
            MonoInstance<AudioController>.instance.play(AudioType.GET_STAR);
        }
    }

    void startResultAnim() {
        if (!hasShowAnim) {
            isAnimEnd = false;
            isNumUpEnd = false;
            List<Animation> anims = new List<Animation>();
            List<string> animNames = new List<string>();
            List<float> animStartTimes = new List<float>();

            // Builds parallel lists of clip, clip name and start time for AnimationHelper.
            float allTime = 0f;
            float itemAnimTimeDelay =0f;

            itemAnimTimeDelay = 0.15f;
            // Task rows start 0.15 s apart; with two tasks they start at 0 and 0.15, and allTime
            // becomes 0.3.
            for (int i = 0; i < uiGetter.taskAnims.Length; i++) {
                anims.Add(uiGetter.taskAnims[i]);
                animNames.Add(uiGetter.taskAnims[i].clip.name);
                animStartTimes.Add(allTime + itemAnimTimeDelay * i);
            }
            allTime += itemAnimTimeDelay * uiGetter.taskAnims.Length;
            if (GameController.isLog) {
                Debug.Log("task over time:" + allTime);
            }

            // Result rows keep their 0.15 s slots by array index, so a skipped distance row leaves
            // a gap rather than pulling later rows earlier.
            for (int i = 0; i < uiGetter.resultAnims.Length; i++) {
                if (!isShowDistance && i == DISTANCE_INDEX) {
                    continue;
                }
                anims.Add(uiGetter.resultAnims[i]);
                animNames.Add(uiGetter.resultAnims[i].clip.name);
                animStartTimes.Add(allTime + i * itemAnimTimeDelay);
            }
            // The count-up waits until the last result row's clip should end, using
            // resultAnims[0]'s length for every row. With two tasks, four rows and a 0.5 s clip,
            // this gives 0.3 + 0.45 + 0.5 = 1.25 s.
            allTime += itemAnimTimeDelay * (uiGetter.resultAnims.Length - 1) + uiGetter.resultAnims[0].clip.length;
            
            updateNumDelayTime = allTime;
            if (GameController.isLog) {
                Debug.Log("results over time:" + allTime);
            }

            itemAnimTimeDelay = 0.3f;
            // Star i starts at allTime + (its clip length + 0.3) * i; with 0.6 s clips that is
            // 1.25, 2.15 and 3.05 s.
            for (int i = 0; i < starCount; i++) {
                anims.Add(uiGetter.ojStarContainers[i].animation);
                animNames.Add(uiGetter.ojStarContainers[i].animation.clip.name);
                animStartTimes.Add(allTime + (uiGetter.ojStarContainers[i].animation.clip.length + itemAnimTimeDelay) * i);
            }

            // All three containers' sprites go to zero alpha first; containers beyond starCount
            // get no clip here and keep that alpha.
            for (int i = 0; i < 3; i++) {
                UISprite[] sprites = uiGetter.ojStarContainers[i].GetComponentsInChildren<UISprite>();
                foreach (var s in sprites) {
                    s.color = new Color(1f, 1f, 1f, 0f);
                }
            }

            animationHelper.playAnimQueue(anims, animNames, animStartTimes);
            // Arms Update's delay timer so the count-up starts after updateNumDelayTime.
            hasNumUpdateDelayOver = false;

            if (onResultAnimStart != null) {
                onResultAnimStart();
            }
            // The lottery button's clip plays only while lottery turns remain.
            if (GameData.remainRotateTableCount > 0) {
               uiGetter.btLottery.animation.Play();
            }
        }
    }

    void Update() {
        animationHelper.update(Time.deltaTime);

        // Delay phase: once timeFlag passes updateNumDelayTime it is zeroed, and the count-up and
        // its sound begin. The counting block below also runs in that same frame.
        if (!hasNumUpdateDelayOver) {
            timeFlag += Time.deltaTime;
            if (timeFlag > updateNumDelayTime) {
                timeFlag = 0f;
                hasNumUpdateDelayOver = true;
                isNumUpdating = true;
                MonoInstance<AudioController>.instance.play(AudioType.NUM_UP);
            }
        }

        // Count-up phase: t = timeFlag / 2, so 1 s in shows half of each total. The frame that
        // passes 2 s gives t above 1, which Lerp clamps, leaving the exact totals.
        if (isNumUpdating) {
            timeFlag += Time.deltaTime;
            lerpResultNum(timeFlag / NUM_UPDATE_TIME);
            if (timeFlag > NUM_UPDATE_TIME) {
                isNumUpdating = false;
                MonoInstance<AudioController>.instance.stop(AudioType.NUM_UP);
                isNumUpEnd = true;
                if (isAnimEnd) {
                    if (onResultAnimEnd != null) {
                        onResultAnimEnd();
                    }
                }
            }
        }
    }

    void updateDistance(int d) {
        // Unlike the other label writes, the distance label tolerates a missing UI.
        if (uiGetter == null) {
            return;
        }
        uiGetter.txtDistance.text = "行驶距离          " + H_UIPlaying.distance2Str(d);
    }
}
