/*
 * Runs a spin-the-wheel table as a state machine advanced by the public update(), which an outside
 * caller must invoke each frame after Start. STOP waits for a press inside the input rectangle.
 * HAND_HOLDING turns the table with the finger or mouse and feeds each frame's angle into a
 * FlickSpeed queue. On release, a slow flick stops and a fast one starts ROTATING. With
 * isCurveLerp, the spin plays mCurveTimeAngle backwards from a precomputed time so the table lands
 * on a random multiple of 9 degrees. Otherwise speed decays until it changes sign. Start and end
 * events pass the table's yaw, and updatePoint drives the sparks and the pointer tick.
 */
using UnityEngine;

public class RotateTable : MonoBehaviour {


    /// <summary>
    /// 旋转停止后 事件
    /// </summary>
    public delegate void RotateEndEvent(float angle);
    public enum State
    {
        STOP,
        HAND_HOLDING,
        ROTATING
    }

    public float speed;

    public float accelerate;

    private float squareRadius;

    public ParticleSystem particleSpark;
    public RotateEndEvent  rotateEndEvent;
    public RotateEndEvent rotateStartEvent;

    /// <summary>
    /// Written only through setState, which just assigns the value.
    /// </summary>
    public State state;

    /// <summary>
    /// Not assigned in this class; it is the centre used for drag angles.
    /// </summary>
    public Vector2 sceenCenter;

    public Vector2 preTouchPos;

    /// <summary>
    /// Counts up while holding or decaying, and counts down to 0 during a curve spin.
    /// </summary>
    public float timeFlag;
    /// <summary>
    /// 当前旋转度数
    /// </summary>
    public float totalAngleRotate;

    /// <summary>
    /// 旋转时间与速度关系 ,由V0 求出旋转总角度
    /// </summary>
    public AnimationCurve curveSpeedTime;

    /// <summary>
    /// 旋转时 时间与 旋转角度 关系曲线
    /// </summary>
    public AnimationCurve curveTimeAngle;

    /// <summary>
    /// 转动结束后 让盘面定格
    /// </summary>
    public bool isCurveLerp;
    public float startAngle;

    /// <summary>
    /// 插值 总时间
    /// </summary>
    public float lerpTotalTime;
    /// <summary>
    /// 插值 总角度
    /// </summary>
    public float lerpTotalAngle;

    /// <summary>
    /// 转盘停止的目标角度
    /// </summary>
    public float destinationAngle;

    /// <summary>
    /// Spin direction, +1 or -1. It sets the curve spin's direction and flips the pointer tilt.
    /// </summary>
    private int sign;

    private float targetPointAngle;

    /// <summary>
    /// Yaw from the previous frame; updatePoint uses it to measure rotation speed while ROTATING.
    /// </summary>
    private float preAngle;

    /// <summary>
    /// 转盘指针
    /// </summary>
    public Transform point;
    /// <summary>
    /// 转盘物体
    /// </summary>
    public Transform tableHolder;

    /// <summary>
    /// 旋转的相对 屏幕的半径所占比。
    /// </summary>
    private float relativeRadius_Height = 0.3f;
    /// <summary>
    /// 可操作转盘的相对区域
    /// </summary>
    private Rect relativeInputRect = new Rect(0 , 0 , 1, 0.875f);
    /// <summary>
    /// 屏幕的绝对 半径
    /// </summary>
    private float radius;

    /// <summary>
    /// Curve values are normalised: time is divided by maxTotalTime, angle is multiplied by
    /// maxTotalAngle, and flick speed is divided by maxSpeed for curveSpeedTime.
    /// </summary>
    private float maxTotalTime = 7.99f;
    private float maxTotalAngle = 3894.6f;
    private float maxSpeed = 2000f;
    private FlickSpeed flickSpeedQueue = new FlickSpeed(32, 0.2f);

    /// <summary>
    /// A release slower than 500 degrees per second does not spin the table, and faster releases
    /// are clamped to 1000.
    /// </summary>
    private float currentMinSpeed = 500;
    private float currentMaxSpeed = 1000;

    MyCurve mCurveTimeAngle;

    private float cicleLength;

    private Rect relInputRect;

    private void fixedTransform()
    {
    }

    /// <summary>
    /// 游戏启动给 和 旋转9的倍数
    /// </summary>
    /// <returns></returns>
    protected virtual float getWantedDestination()
    {
        // The integer Random.Range excludes 40, so the result is one of 0, 9, …, 351.
        return Random.Range(0, 40) * 9;//使得在 0~360 之间进行挑选。
    }

    /// <summary>
    /// 给出 V0 得到 总时间
    /// </summary>
    private float getTotalTimeByV0(float v)
    {
        // Example: a speed of 1000 gives 0.5, so the duration is curveSpeedTime(0.5) * 7.99.
        float f = Mathf.Abs(v) / maxSpeed;
        return curveSpeedTime.Evaluate(f) * maxTotalTime;
    }
    /// <summary>
    /// 给出 V0 得到 总旋转角度
    /// </summary>
    private float getTotalAngleByV0(float v)
    {
        float v1 = Mathf.Abs(v);

        return v / v1 * (1.997f * (v1 - 100) + 100);
    }

    /// <summary>
    /// 判断输入是否在屏幕上
    /// </summary>
    private bool isInInputRect(Vector2 touchPos)
    {
        // Touch and mouse positions are in pixels from the bottom-left, so the full-height rect
        // excludes the top 12.5% of the screen.
        return relInputRect.Contains(touchPos);
    }
    void OnEnable()
    {
        fixedTransform();
    }

    public void setAngle(float angle)
    {
        // Sets an absolute yaw rather than adding to the current one.
        tableHolder.localEulerAngles= new Vector3(0, angle, 0);
    }

    public void setEnabled(bool isEnable)
    {
        enabled = isEnable;

        // Disabling also stops the sparks, and update() returns early while disabled.
        if (!enabled)
        {
            particleSpark.Stop();
        }
    }

    /// <summary>
    /// 状态切换
    /// </summary>
    private void setState(State newState)
    {
        
        state = newState;
    }
	
	void Start () {

        mCurveTimeAngle = new MyCurve(curveTimeAngle, 480, true);
        //线性化数据，加快采样速度。
        relInputRect = new Rect(relativeInputRect.x * Screen.width, relativeInputRect.y * Screen.height, relativeInputRect.width * Screen.width, relativeInputRect.height * Screen.height);

        // Example: a 1080-pixel screen gives a radius of 324 and a circumference of about 2035.8
        // pixels.
        radius = relativeRadius_Height * Screen.height;
        squareRadius = radius * radius;

        cicleLength = 2 * Mathf.PI * radius;
    }



    public void update()
    {
        if (!enabled)
        {
            return;
        }

        if (state == State.ROTATING)
        {
            if (isCurveLerp)
            {
                timeFlag -= Time.deltaTime;

                // When the countdown ends, the table snaps exactly to startAngle + lerpTotalAngle,
                // so the landing does not depend on the last sampled curve value.
                if (timeFlag < 0)//插值结束
                {
                    timeFlag = 0;
                    tableHolder.localEulerAngles  = new Vector3(0,lerpTotalAngle + startAngle, 0);
                    setState(State.STOP);
                    if (rotateEndEvent != null)
                    {
                        rotateEndEvent(tableHolder.localEulerAngles.y);
                    }
                }
                else
                {
                    // As timeFlag falls, the curve value changes and the yaw moves from startAngle
                    // toward the final angle; the sign keeps the motion in the flick direction.
                    float time = Mathf.Clamp01(mCurveTimeAngle.evaluate(timeFlag / maxTotalTime));
                    float angleCur = time * maxTotalAngle;
                    angleCur *= sign;
                    tableHolder.localEulerAngles = new Vector3(0, lerpTotalAngle - angleCur + startAngle, 0);

                    // The rotation sound's pitch follows the curve value plus 0.3.
                    MonoInstance<AudioController>.instance.audioRotateTable.pitch = time + 0.3f;
                }

            }
            else
            {
                float v = speed;

                // Above 100 deg/s the table decelerates at half its speed, e.g. 600 with dt 0.02
                // drops to 594. Below that it loses a constant 50 deg/s².
                if (Mathf.Abs(speed) > 100)
                {
                    accelerate = -speed * 0.5f;
                }
                else
                {
                    accelerate = -(speed / Mathf.Abs(speed)) * 50;
                }

                speed += accelerate * Time.deltaTime;

                // The spin ends on the frame the speed crosses zero, and that frame's step is not
                // applied.
                if (v * speed < 0)
                {
                    setState(State.STOP);
                    if (rotateEndEvent != null)
                    {
                        rotateEndEvent(tableHolder.localEulerAngles.y);
                    }
                }
                else
                {
                    tableHolder.localEulerAngles += Vector3.up * speed * Time.deltaTime;
                    totalAngleRotate += speed * Time.deltaTime;

                    timeFlag += Time.deltaTime;


                }
            }
        }
        else if (state == State.HAND_HOLDING)
        {
            bool isShouzhi = false;
            bool isUp = false;

            Vector2 curInput = Vector2.zero;

            // Android reads the first touch. Elsewhere the mouse counts as held every frame until
            // the button is released.
            if (Application.platform == RuntimePlatform.Android)
            {
                if (Input.touchCount > 0)
                {
                    isShouzhi = true;
                    Touch tp = Input.GetTouch(0);
                    curInput = tp.position;

                    if (tp.phase == TouchPhase.Ended || tp.phase == TouchPhase.Canceled)
                    {
                        isUp = true;
                    }
                }

            }
            else
            {
                isShouzhi = true;
                curInput = Input.mousePosition;
                if (Input.GetMouseButtonUp(0))
                {
                    isUp = true;
                }
            }

            if (!isShouzhi)
            {
                // Losing all touches drops straight to STOP without firing any event.
                setState(State.STOP);
            }
            else
            {
                Vector2 prePos = preTouchPos - sceenCenter;//到圆心的向量
                Vector2 curPos = curInput - sceenCenter;

                float angle = 0;

                //判断是否在 横向操控区
                if (curPos.sqrMagnitude > squareRadius)
                {
                    Vector2 v1 = curInput - preTouchPos;//手指滑动向量
                    Vector2 v2 = sceenCenter - preTouchPos;//指向圆心向量
                    int s = 1;
                    if (MathHelper.isDirectionAtDirecitonRight(v2, v1))
                    {
                        s = -1;
                    }


                    //计算手指移动路程
                    angle = v1.magnitude / cicleLength * 360 * s;
                }
                else
                {
                    if (prePos == curPos)
                    {
                        angle = 0;
                    }
                    else
                    {

                        // Inside the radius, the rotation is the angle between the previous and
                        // current vectors from the centre, capped at 45 per frame. Its sign comes
                        // from MathHelper's side test.
                        angle = Vector2.Angle(prePos, curPos);
                    }
                    //最大选角度，矫正 精度问题
                    if (angle > 45)
                    {
                        angle = 45;
                    }
                    if (!MathHelper.isDirectionAtDirecitonRight(prePos, curPos))
                    {
                        angle *= -1;
                    }
                }
                preTouchPos = curInput;
                sign = angle <= 0 ? -1 : 1;
                tableHolder.localEulerAngles += Vector3.up * angle;
                timeFlag += Time.deltaTime;
                // Each frame's angle and delta feed the queue whose getSpeed is used at release
                // and for the sparks.
                flickSpeedQueue.update(angle, Time.deltaTime);


                //数据处理
                if (isUp)
                {

                    speed = flickSpeedQueue.getSpeed();
                    if (GameController.isLog)
                    {
                        Debug.Log("sumspeed" + speed);
                    }
                    //数据处理
                    if (Mathf.Abs(speed) < currentMinSpeed)
                    {
                        setState(State.STOP);
                    }
                    else
                    {
                        speed = Mathf.Clamp(speed, -currentMaxSpeed, currentMaxSpeed);

                        sign = speed <= 0 ? -1 : 1;


                        // Resets totalAngleRotate and timeFlag for the new spin; in curve mode
                        // timeFlag is then set to the countdown start.
                        totalAngleRotate = 0;
                        timeFlag = 0;


                        if (isCurveLerp)
                        {

                            startAngle = tableHolder.localEulerAngles.y;

                            // The first estimate of the angle comes from the flick speed via
                            // curveSpeedTime and then mCurveTimeAngle; it is corrected below.
                            lerpTotalTime = getTotalTimeByV0(speed);
                            //根据速度获得旋转度数。
                            lerpTotalAngle = mCurveTimeAngle.evaluate(lerpTotalTime / maxTotalTime) * maxTotalAngle;
                            lerpTotalAngle *= sign;


                            //计算弥补 角度。
                            //每次到底应该停在9的倍数那里

                            float landingAngle = (lerpTotalAngle + startAngle) % 360;
                            destinationAngle = getWantedDestination();

                            if (landingAngle < 0)
                            {
                                landingAngle += 360;
                            }

                            float deltaAngle = destinationAngle - landingAngle;

                            // Adding destination minus landing makes startAngle + lerpTotalAngle
                            // land on the destination modulo 360. Example: 1500 from 30 lands at
                            // 90; a destination of 45 turns the total into 1455.
                            lerpTotalAngle += deltaAngle;//旋转到整9倍度数


                            // Short spins get an extra 720 or 360 degrees in the spin direction;
                            // only whole turns are added, so the landing angle is kept.
                            if (Mathf.Abs(lerpTotalAngle) < 360)
                            {
                                lerpTotalAngle += (sign * 720);
                            }
                            else if (Mathf.Abs(lerpTotalAngle) < 720)
                            {
                                lerpTotalAngle += (sign * 360);
                            }


                            if (GameController.isLog)
                            {
                                Debug.Log("wantedAngle:" + destinationAngle);
                            }

                            // The countdown length is recomputed from the adjusted angle through
                            // getFirstTimeByValue, and the countdown starts from it.
                            lerpTotalTime = mCurveTimeAngle.getFirstTimeByValue(Mathf.Abs(lerpTotalAngle / maxTotalAngle)) * maxTotalTime;
                            lerpTotalTime = Mathf.Abs(lerpTotalTime);
                            timeFlag = lerpTotalTime;

                        }
                        preAngle = tableHolder.localEulerAngles.y;
                        setState(State.ROTATING);
                        if (rotateStartEvent != null)
                        {
                            rotateStartEvent(tableHolder.localEulerAngles.y);
                        }
                    }

                }
            }
         
        }
        else if (state == State.STOP)
        {
            bool isShouzhi = false;
            Vector2 curInput = Vector2.zero;

            if (Application.platform == RuntimePlatform.Android)
            {
                if (Input.touchCount > 0)
                {
                    Touch tp = Input.GetTouch(0);
                    // Only a new touch or mouse press can start a hold; a touch already down when
                    // the table stops does not.
                    if (tp.phase == TouchPhase.Began)
                    {
                        isShouzhi = true;
                        curInput = tp.position;
                    }
                }



            }
            else
            {
                if (Input.GetMouseButtonDown(0))
                {
                    isShouzhi = true;
                    curInput = Input.mousePosition;
                }
            }


            if (isShouzhi && isInInputRect(curInput))
            {
                preTouchPos = curInput;
                // Clears the flick queue and the timer so the new drag's speed is not mixed with
                // the previous one.
                flickSpeedQueue.reset();
                timeFlag = 0;
                setState(State.HAND_HOLDING);

            }
        }

        updatePoint();
    }


    private void updatePoint()
    {
        bool isRun = false;
        if (state == State.HAND_HOLDING)
        {
            // Sparks run while the held drag's queue speed is above 100 degrees per second.
            if (Mathf.Abs(flickSpeedQueue.getSpeed()) > 100)
            {
                isRun = true;
            }
            else
            {
                isRun = false;
            }
        }
        else if (state == State.ROTATING)
        {
           // DeltaAngle handles the wrap from 359 to 0, so the speed check sees small steps rather
           // than a jump of almost 360.
           float deltaAngle = Mathf.DeltaAngle(preAngle, tableHolder.localEulerAngles.y);

            preAngle = tableHolder.localEulerAngles.y;

            if (Mathf.Abs(deltaAngle / Time.deltaTime) > 100)
            {
                isRun = true;
            }
            else
            {
                isRun = false;
            }
        }
        else if (state == State.STOP)
        {
            isRun = false;
        }

        if (isRun)
        {
            if (!particleSpark.isPlaying)
            {
                particleSpark.time = 0;
                particleSpark.Play();
            }
        }
        else
        {
            if (particleSpark.isPlaying)
            {
                particleSpark.Stop();
            }
        }

        if (state != State.STOP)
        {
            // Distance from the nearest multiple of 9, in the range 0 to 4.5, is doubled and
            // shifted by -4.5. The pointer tilts only once the table is more than 2.25 degrees off
            // a multiple of 9. Example: yaw 22 gives 4, then 3.5, so dir is about 0.78 and the
            // tilt about 9.3 degrees; yaw 22.5 gives the full 12.
            float tableAngle = tableHolder.localEulerAngles.y % 9;

            if (tableAngle < 0)
            {
                tableAngle += 9;
            }

            if (tableAngle > 4.5f)
            {
                tableAngle = 9 - tableAngle;//[0,4.5]
            }
            tableAngle *= 2;

            tableAngle -= 4.5f;
            if (tableAngle < 0)
            {
                tableAngle = 0;
            }

            float dir = tableAngle / 4.5f;
            dir = Mathf.Clamp(dir, -1, 1);

            if (sign > 0)
            {
                dir = -dir;//旋转角度时盘面显示和旋转目标角度方向相反，用此更正。
            }
            // In STOP the pointer is not updated and keeps its last tilt.
            point.localEulerAngles = new Vector3(0, 12 * dir, 0);


        }


    }
}
