/*
 * Drives an orbiting camera whose holder pitch, yaw and camera distance ease each frame toward
 * wanted values that mouse, touch or a main-menu auto-spin adjust. A state machine blends between
 * that orbit pose and a close-up pose along the curve while fading a blur overlay. toFeature saves
 * the orbit pose and starts the blend in, backToNormal blends back from wherever the camera is,
 * and toNextFeature eases the position toward a new point regardless of state. Input and orbit
 * easing run only in Update's default branch, which covers STATE_NORMAL.
 */
using UnityEngine;

public class P_TransformCamera : MonoInstance<P_TransformCamera>
{
	public const int STATE_TO_NORMAL = 3;
	public const int STATE_TO_FEATURE = 2;
	public const int STATE_NORMAL = 0;
	public const int STATE_FEATURE = 1;
	/// <summary>
	/// Caps the per-frame step so one long frame cannot make blends, easing or input jump further
	/// than a short frame would.
	/// </summary>
	public const float MAX_DELTA_TIME = 0.03333334f;

	/// <summary>
	/// Seconds after Start before the main-menu auto-spin begins.
	/// </summary>
	private const float delayTime = 3;

	public Transform cameraHolder;

	/// <summary>
	///  限定最大仰角
	/// </summary>
	public float maxUpDownAngle = 45;

	/// <summary>
	///  限定最小仰角
	/// </summary>
	public float minUpDownAngle;

	/// <summary>
	/// Holds a STATE_ value; Update treats anything other than 1, 2 or 3 like STATE_NORMAL.
	/// </summary>
	public int state;

	public AnimationCurve curve;
	/// <summary>
	/// Built from curve in Start and evaluated with timeFlag; a blend ends once timeFlag passes 1,
	/// whatever the curve's length.
	/// </summary>
	public MyCurve curveHelper;

	public Renderer blurMask;
	public Material blurMat;

	/// <summary>
	///  限定镜头能拉近的最小距离
	/// </summary>
	public float minDistanceToTarget = 5;

	/// <summary>
	///  限定镜头能拉远的最大距离
	/// </summary>
	public float maxDistanceToTarget = 8;

	/// <summary>
	///  旋转推拉相机的速度
	/// </summary>
	public Vector2 rotateSensitivity = new Vector2(500, 1000);

	private float preZoomDistance;

	private float wantedEulerX, wantedEulerY;
	private float curEulerX, curEulerY;

	private float targetDistance;

	/// <summary>
	/// Starting zoom per car type with a clamped index, so car type 9 uses the last entry, 7.5.
	/// </summary>
	private float[] startTargetDistanceList = new float[] { 5.5f, 6.5f, 6.7f, 7f, 7.5f };	

	public bool isSmoothToNextFeature;

	public float smoothToNextFeatureTimeFlag;
	public Vector3 normalPos;
	public Quaternion normalRotation;
	public Vector3 featurePos;
	public Quaternion featureRotation;
	public float timeFlag;

	float start_time;
	bool isMainMenu;

	/// <summary>
	/// The return starts from the current pose, so calling it mid-blend stays smooth; normalPos
	/// keeps the pose saved by toFeature, and next-feature smoothing stops so it cannot pull
	/// against the blend.
	/// </summary>
	public void backToNormal()
	{
		this.state = STATE_TO_NORMAL;
		featurePos = transform.position;
		featureRotation = transform.rotation;
		timeFlag = 0;
		isSmoothToNextFeature = false;
	}
	public bool canSwitchView()
	{
		return state == STATE_NORMAL || state == STATE_FEATURE;
	}

	void Start()
	{
		transform.localPosition = new Vector3(0, 0, -maxDistanceToTarget);

		this.targetDistance = startTargetDistanceList[Mathf.Clamp(GameController.carType, 0, startTargetDistanceList.Length - 1)];

		wantedEulerX = MathHelper.getFixedAngle(this.minUpDownAngle);
		wantedEulerY = 0;

		// Angles start from the holder so the first updateRotate does not snap.
		this.wantedEulerX = cameraHolder.eulerAngles.x;
		this.wantedEulerY = cameraHolder.eulerAngles.y;

		this.curEulerX = this.wantedEulerX;
		this.curEulerY = this.wantedEulerY;

		this.curveHelper = new MyCurve(curve);

		this.blurMat = blurMask.material;
		isMainMenu = Application.loadedLevelName.Contains(GameData.mainMenuLvName);
		if(!isMainMenu)
		{
			float width, height;
			// Sizes the mask to the camera's view at the mask's depth; x takes the height and z
			// the width.
			MathHelper.calculateClipPlaneSize(Camera.main, blurMask.transform.localPosition.z, out width, out height);
			blurMask.transform.localScale = new Vector3(height, 0, width);
		}
		start_time = Time.time;
	}

	/// <summary>
	/// Outside STATE_NORMAL only the blur is shown and smoothing cancelled; state and saved poses
	/// stay.
	/// </summary>
	public void toFeature(Vector3 _featurePos, Quaternion _featureRotation)
	{
		if (state == STATE_NORMAL)
		{
			normalPos = transform.position;
			normalRotation = transform.rotation;
			this.featurePos = _featurePos;
			this.featureRotation = _featureRotation;
			this.timeFlag = 0;
			this.state = STATE_TO_FEATURE;
		}
		blurMask.gameObject.active = true;
		isSmoothToNextFeature = false;
	}

	public void toNextFeature(Vector3 pos, Quaternion q)
	{
		featurePos = pos;
		featureRotation = transform.rotation;

		isSmoothToNextFeature = true;
		smoothToNextFeatureTimeFlag = 0;
	}

	const float delayToStopSmooth = 3;

	void Update()
	{
		float deltaTime = Time.deltaTime;
		if (deltaTime > MAX_DELTA_TIME)
			deltaTime = MAX_DELTA_TIME;

		if (isSmoothToNextFeature)
		{
			smoothToNextFeatureTimeFlag += deltaTime;			
			// Lerping by deltaTime closes only a fraction of the gap each frame (about 3% at 0.033
			// s), so it never quite arrives and is cut off after delayToStopSmooth seconds.
			transform.position = Vector3.Lerp(transform.position, featurePos, deltaTime);
			transform.rotation = Quaternion.Slerp(transform.rotation, featureRotation, deltaTime);

			if (smoothToNextFeatureTimeFlag > delayToStopSmooth)
			{
				isSmoothToNextFeature = false;
			}
		}

		switch (state)
		{
			case STATE_FEATURE:
				return;
			case STATE_TO_FEATURE:
				this.timeFlag += deltaTime;
				float f = curveHelper.evaluate(this.timeFlag);
				// Vector3.Slerp interpolates direction and length about the world origin, so the
				// path arcs rather than running straight.
				transform.position = Vector3.Slerp(normalPos, featurePos, f);
				transform.rotation = Quaternion.Slerp(normalRotation, featureRotation, f);
				blurMat.color = MathHelper.setAlpha(blurMat.color, Mathf.Lerp(0, 1, f));

				// There is no snap to the exact end pose; the last frame uses f at a timeFlag just
				// past 1.
				if (this.timeFlag > 1)
				{
					state = STATE_FEATURE;
				}
				return;
			case STATE_TO_NORMAL:
				this.timeFlag += deltaTime;
				f = curveHelper.evaluate(this.timeFlag);
				transform.position = Vector3.Slerp(featurePos, normalPos, f);
				transform.rotation = Quaternion.Slerp(featureRotation, normalRotation, f);
				blurMat.color = MathHelper.setAlpha(blurMat.color, Mathf.Lerp(1, 0, f));

				if (this.timeFlag > 1)
				{
					state = STATE_NORMAL;
					blurMask.gameObject.active = false;
					// Wanted angles take the current ones so orbit easing left unfinished before
					// the blend does not resume.
					this.wantedEulerX = this.curEulerX;
					this.wantedEulerY = this.curEulerY;
				}
				return;
			default:
				if (Application.platform != RuntimePlatform.Android)
				{
					if (Input.GetMouseButton(0))
					{
						updateRotateInput(new Vector2(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y")), deltaTime);
					}

					// A scroll step of 0.1 moves the target distance one unit.
					updateZoomInput(Input.GetAxis("Mouse ScrollWheel") * 10);
				}
				else
				{
					if (Input.touchCount > 0)
					{
						if (Input.touchCount == 1)
						{
							// On a 1080-pixel-wide screen a 27-pixel drag gives one input unit.
							updateRotateInput(Input.GetTouch(0).deltaPosition * 40 / Screen.width, deltaTime);
						}
						else
						{
							Touch t0 = Input.GetTouch(0);
							Touch t1 = Input.GetTouch(1);
							// A new finger resets the baseline so the first pinch frame does not
							// jump.
							if (t0.phase == TouchPhase.Began || t1.phase == TouchPhase.Began)
							{
								preZoomDistance = Vector2.Distance(t0.position, t1.position);
							}
							else
							{
								float dis = Vector2.Distance(t0.position, t1.position);
								float deltaDis = dis - preZoomDistance;
								preZoomDistance = dis;
								// Spreading fingers by half the screen height moves the camera
								// closer by the whole zoom range, 3 units with the defaults.
								updateZoomInput(deltaDis * (maxDistanceToTarget - minDistanceToTarget) * 2 / Screen.height);
							}
						}
					}
				}

				// Yaw drifts by -0.01 × 1000 = -10 degrees per second of clamped time.
				if (Time.time - start_time > delayTime && isMainMenu && !P_WeaponSwitcher.isMuzzleShowing)
				{
					updateRotateInput(new Vector2(-0.01f, 0), deltaTime);
				}

				updateRotate(deltaTime);
				updateZoom(deltaTime);
				return;
		}
	}

	#region update and input
	public void updateRotate(float deltaTime)
	{
		// Each frame closes deltaTime × 3 of the gap, 10% at 0.033 s.
		this.curEulerX = Mathf.Lerp(this.curEulerX, this.wantedEulerX, deltaTime * 3);
		this.curEulerY = Mathf.Lerp(this.curEulerY, this.wantedEulerY, deltaTime * 3);
		cameraHolder.eulerAngles = new Vector3(this.curEulerX, this.curEulerY, 0);
	}

	public void updateRotateInput(Vector2 deltaPos, float deltaTime)
	{
		// Vertical input is inverted for pitch; sensitivity x scales pitch and y scales yaw.
		wantedEulerX += -deltaPos.y * deltaTime * rotateSensitivity.x;
		wantedEulerY += deltaPos.x * deltaTime * rotateSensitivity.y;

		// Only pitch is clamped; yaw grows freely.
		wantedEulerX = Mathf.Clamp(MathHelper.getFixedAngle(wantedEulerX), minUpDownAngle, maxUpDownAngle);
	}

	public void updateZoom(float deltaTime)
	{
		// The camera sits on the holder's negative z axis, so distance is -z; any local x or y
		// offset is reset.
		float distance = -transform.localPosition.z;
		distance = Mathf.Lerp(distance, this.targetDistance, deltaTime * 3);
		transform.localPosition = Vector3.forward * -distance;
	}

	public void updateZoom2Origin(int carType)
	{
		this.targetDistance = startTargetDistanceList[Mathf.Clamp(carType, 0, startTargetDistanceList.Length - 1)];
	}

	public void updateZoomInput(float deltaZoomDistance)
	{
		// Positive input moves closer.
		targetDistance -= deltaZoomDistance;
		targetDistance = Mathf.Clamp(targetDistance, minDistanceToTarget, maxDistanceToTarget);
	}

	#endregion
}
