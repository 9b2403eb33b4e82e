/*
 * Drives the mission-failed panel. It caches the run totals and either a distance record or a
 * waves record, then queues slide-in clips through AnimationHelper in onShowOver and counts the
 * totals up from zero over two seconds in Update. show resets the labels, toggles the record and
 * ranking areas, and reapplies the cached record. onShowOver builds the queue only while
 * hasShowAnim is false; hide sets that flag, so a later show skips the reveal. For a new record, a
 * ranking label counts up to the ranking that ScoreRanking draws on Start.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIGameFailed : UIBase {
    public static UIGameFailed instance;
    private const float NUM_UPDATE_TIME = 2f; //数字增长动画时间
    private const int DISTANCE_INDEX = 2;
    public UIGameFailedGetter uiGetter;
    public bool isShowDistance = true;
    /// <summary>
    /// Set by hide; while it is true, onShowOver queues no clips and starts no count-up.
    /// </summary>
    public bool hasShowAnim = false;
    /// <summary>
    /// Shows the record area and animates its labels; without it, the area is hidden.
    /// </summary>
    public bool isShowRecord = false;
    /// <summary>
    /// Enables the ranking count-up, the ranking area and the new-record badge clip.
    /// </summary>
    public bool isNewRecord = false;

    /// <summary>
    /// Built without callbacks, so nothing is notified when clips start or finish.
    /// </summary>
    private AnimationHelper animationHelper = new AnimationHelper();
    private float timeFlag;
    private float updateNumDelayTime;
    private int distance;
    private int killed;
    private int moneyAdd;
    private int healthBagAdd;
    private int handGrenadeAdd;
    private int landmineAdd;
    /// <summary>
    /// Chooses whether the record shows waves or distance; it is set by the last refreshRocord
    /// call.
    /// </summary>
    private bool isShowWaves = false;
    private int currentWaves;
    private int bestWaves;
    private int bestDistance;

    private bool isNumUpdating = false;
    private bool hasNumUpdateDelayOver = false;

    /// <summary>
    /// Static, so every instance shares the last ranking drawn by ScoreRanking.
    /// </summary>
    private static int scoreOffset = 0;
    private static int scoreRanking;

    //custom method--------------------------------------//
    public void Awake() {
        if (UIGameFailed.instance != null && UIGameFailed.instance != this) {
            Debug.LogWarning(UIGameFailed.instance.name + " instance should be singleton!");
        } else {
            UIGameFailed.instance = this;
            
        }
    }

    public override void hide() {
        base.hide();
        Platform.hideFeatureView();
        // Does not stop a count-up in progress; it only prevents the next reveal.
        hasShowAnim = true;
    }

    protected override void internalCreateUI() {
        GameObject go = creator.createUI(this.transform, prefabName);
        if (go != null) {
            uiGetter = go.GetComponent<UIGameFailedGetter>();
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

    void lerpResultNum(float t) {
        if (isShowRecord) {
            if (isShowWaves) {
                // The current record counts up alongside the totals, either as waves or as
                // distance.
                uiGetter.txtRecordCurrent.text = GameTextDes.Instance.text_curWave + " " + Mathf.RoundToInt(Mathf.Lerp(0, currentWaves, t));
            }
            else {
                uiGetter.txtRecordCurrent.text = GameTextDes.Instance.text_distance + H_UIPlaying.distance2Str(Mathf.RoundToInt(Mathf.Lerp(0, distance, t)));
            }
        }
        updateDistance(Mathf.RoundToInt(Mathf.Lerp(0, distance, t)));        //行驶距离
        uiGetter.txtKilled.text = "杀敌数    " + Mathf.RoundToInt(Mathf.Lerp(0, killed, t)).ToString();
        uiGetter.txtMoney.text = "获得金钱   " + Mathf.RoundToInt(Mathf.Lerp(0, moneyAdd, t));
        uiGetter.txtHealthBag.text = "x" + Mathf.RoundToInt(Mathf.Lerp(0, healthBagAdd, t));
        uiGetter.txtHandGrenade.text = "x" + Mathf.RoundToInt(Mathf.Lerp(0, handGrenadeAdd, t));
        uiGetter.txtLandmine.text = "x" + Mathf.RoundToInt(Mathf.Lerp(0, landmineAdd, t));
        if (isNewRecord) {
            // The ranking counts from scoreRanking - scoreOffset up to scoreRanking. With 2500 and
            // 10, it shows 2490, then 2495 at t = 0.5, then 2500.
            uiGetter.rankingtext.text = Mathf.RoundToInt(Mathf.Lerp(scoreRanking - scoreOffset, scoreRanking, t)).ToString();
        }
    }

    public void OnDestroy() {
        instance = null;
    }

    protected override void onInternalUIInit() {
        base.onInternalUIInit();
    }

    protected override void onShowOver() {
        base.onShowOver();
        if (!hasShowAnim) {
            List<Animation> anims = new List<Animation>();
            List<string> animNames = new List<string>();
            List<float> animStartTimes = new List<float>();

            // Clips here are spaced only 0.05 s apart.
            float itemAnimTimeDelay = 0.05f;
            float allTimeOffset = 0f;

            // The best and current record labels lead the queue at 0 and 0.05 s, pushing the
            // result rows back by 0.1 s.
            if (isShowRecord) {
                anims.Add(uiGetter.txtRecordBest.animation);
                animNames.Add(uiGetter.txtRecordBest.animation.clip.name);
                animStartTimes.Add(0f);

                anims.Add(uiGetter.animRecordCurrent);
                animNames.Add(uiGetter.animRecordCurrent.clip.name);
                animStartTimes.Add(itemAnimTimeDelay);

                allTimeOffset = itemAnimTimeDelay * 2f;
            }
            // Rows keep their index slot, so a hidden distance row leaves a gap.
            for (int i = 0; i < uiGetter.resultAnims.Length; i++) {
                if (!isShowDistance && i == DISTANCE_INDEX) {
                    continue;
                }
                anims.Add(uiGetter.resultAnims[i]);
                animNames.Add(uiGetter.resultAnims[i].clip.name);
                animStartTimes.Add(allTimeOffset + i * itemAnimTimeDelay);
            }
            // With four rows, a 0.5 s clip and a record shown, the wait before counting is 0.5 +
            // 0.15 + 0.1 = 0.75 s.
            updateNumDelayTime = uiGetter.resultAnims[0].clip.length + itemAnimTimeDelay * (uiGetter.resultAnims.Length - 1) + allTimeOffset;

            // The badge starts two seconds after counting begins, which is when the two-second
            // count-up ends: 2.75 s in the example above.
            if (isShowRecord && isNewRecord) {
                anims.Add(uiGetter.imgNewRecord.animation);
                animNames.Add(uiGetter.imgNewRecord.animation.clip.name);
                animStartTimes.Add(updateNumDelayTime + 2f);
            }
            animationHelper.playAnimQueue(anims, animNames, animStartTimes);
            hasNumUpdateDelayOver = false;
        }
    }

    /// <summary>
    /// Stores the totals to animate from zero and writes zero placeholders when the UI exists.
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

    /// <summary>
    /// Switches the record to distance mode and also replaces the distance total used by the result
    /// row. The current label gets only its prefix; the number arrives during the count-up.
    /// </summary>
    public void refreshRocordDistance(int current, int best) {
        isShowWaves = false;
        distance = current;
        bestDistance = best;
        if (uiGetter != null) {
            uiGetter.txtRecordCurrent.text = GameTextDes.Instance.text_distance + " ";
            uiGetter.txtRecordBest.text = GameTextDes.Instance.text_title_best + " " + H_UIPlaying.distance2Str(bestDistance);
        }
    }
    /// <summary>
    /// Switches the record to waves mode; the best waves appear at once, and the current waves only
    /// appear during the count-up.
    /// </summary>
    public void refreshRocordWaves(int current, int best) {
        isShowWaves = true;
        currentWaves = current;
        bestWaves = best;
        if (uiGetter != null) {
            uiGetter.txtRecordCurrent.text = GameTextDes.Instance.text_curWave + " ";
            uiGetter.txtRecordBest.text = GameTextDes.Instance.text_title_best + " " + bestWaves + " " + GameTextDes.Instance.text_title_wave;
        }
    }
    public override void show() {
        base.show();
        // Hides the record and ranking areas first; the branches below re-enable them as needed.
        uiGetter.txtLotteryCount.text = GameData.remainRotateTableCount.ToString();
        uiGetter.ojNoUse.SetActiveRecursively(false);
        uiGetter.ojRecord.SetActive(false);
        uiGetter.RankingUp.SetActive(false);
        Platform.showFeatureView();
        refreshResultStat(distance, killed, moneyAdd, healthBagAdd, handGrenadeAdd, landmineAdd);

        // Reapplies the cached record in whichever mode was last set.
        if (isShowWaves) {
            refreshRocordWaves(currentWaves, bestWaves);
        }
        else {
            refreshRocordDistance(distance, bestDistance);
        }
        if (!isShowDistance) {
            uiGetter.resultAnims[DISTANCE_INDEX].gameObject.SetActiveRecursively(false);
        }

        
        for (int i = 0; i < uiGetter.imgResultIcons.Length; i++) {
            uiGetter.imgResultIcons[i].color = new Color(1f, 1f, 1f, 1f);
        }
        for (int i = 0; i < uiGetter.txtResultNums.Length; i++) {
            uiGetter.txtResultNums[i].color = new Color(1f, 1f, 1f, 1f);
        }

        // Both branches put the results back at the origin; with a record, its labels and
        // backgrounds are also made opaque.
        if (!isShowRecord) {
            uiGetter.ojRecord.SetActiveRecursively(false);
            uiGetter.resultsTrans.localPosition = Vector3.zero;
        }
        else {
			uiGetter.resultsTrans.localPosition =Vector3.zero;
            uiGetter.txtRecordCurrent.color = new Color(1f, 1f, 1f, 1f);
            uiGetter.txtRecordBest.color = new Color(1f, 1f, 1f, 1f);
            uiGetter.imgNewRecord.transform.GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
            uiGetter.imgRecordCurrentBack.transform.GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
        }

        // A new record shows the ranking area with its clip and brings the record area back, even
        // when isShowRecord is false.
        if (isNewRecord) {
            uiGetter.RankingUp.SetActive(true);
            uiGetter.RankingUp.animation.Play();
            uiGetter.ojRecord.SetActive(true);
        }
    }
    public void Start() {
        base.Start();
        ScoreRanking();
    }
    /// <summary>
    /// Draws a ranking for the two endless modes and stores it minus the offset under that mode's
    /// key; other modes keep the previous static values. Random.Range with ints excludes the
    /// maximum, so the first mode gives 2450 to 2649 with an offset of 1 to 19.
    /// </summary>
    public static void ScoreRanking() {
        if (GameController.gameMode == GameMode.ENDLESS_G) {
            scoreRanking = UnityEngine.Random.Range(2450,2650);
            scoreOffset = UnityEngine.Random.Range(1, 20);
            PlayerPrefs.SetInt(GameData.GUN_RANKING, scoreRanking - scoreOffset);

        } else if (GameController.gameMode == GameMode.ENDLESS_H) {
            scoreRanking = UnityEngine.Random.Range(2338,2577);
            scoreOffset = UnityEngine.Random.Range(1, 15);
            PlayerPrefs.SetInt(GameData.ROAD_RANKING, scoreRanking - scoreOffset);
        }
    }
    void Update() {
        animationHelper.update(Time.deltaTime);

        // Uses the same two-phase timer as the complete panel: a delay, then a two-second count-up
        // that shares timeFlag. This panel raises no event when the count-up ends.
        if (!hasNumUpdateDelayOver) {
            timeFlag += Time.deltaTime;
            if (timeFlag > updateNumDelayTime) {
                timeFlag = 0f;
                hasNumUpdateDelayOver = true;
                isNumUpdating = true;
                MonoInstance<AudioController>.instance.play(AudioType.NUM_UP);
            }
        }

        if (isNumUpdating) {
            timeFlag += Time.deltaTime;
            lerpResultNum(timeFlag / NUM_UPDATE_TIME);
            if (timeFlag > NUM_UPDATE_TIME) {
                isNumUpdating = false;
                MonoInstance<AudioController>.instance.stop(AudioType.NUM_UP);
            }
        }
    }

    void updateDistance(int d) {
        // Dereferences uiGetter, so it must run only while the UI exists.
        uiGetter.txtDistance.text = "行驶距离   " + H_UIPlaying.distance2Str(d);
    }
}
