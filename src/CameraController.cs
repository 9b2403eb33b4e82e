using UnityEngine;
using System.Collections;

/// <summary>
/// The gunner view from the car: a drag turns it round the y axis to aim, and a flick turns it on to
/// the next side of the car (CarDirection, (int)side * 90 degrees) in the drag's direction. With
/// GameStateController.isClampCameraAngle it stays within the sides the level allows. Shakes move
/// the camera round its place.
/// </summary>
public class CameraController : MonoInstance<CameraController>
{
	public float sensitivity = 1.0f;
	public float minSensitivity = 0.4f;
	public float maxSensitivity = 1.6f;

	/// <summary>
	/// Degrees turned by a drag across the whole screen width at sensitivity 1.
	/// </summary>
	public float degreesPerScreenWidth = 180.0f;

	/// <summary>
	/// Turning speed (degrees per second) at release above which the drag counts as a flick.
	/// </summary>
	public float flickSpeed = 200.0f;

	public float lerpRotateTime = 0.3f;

	/// <summary>
	/// How far a drag may go past the first or last allowed side when the angle is clamped.
	/// </summary>
	public float clampOverAngle = 30.0f;

	public bool isLerpRotate = false;
	public float yaw = 0;
	public float pitch = 0;

	private bool hasInit = false;
	private Vector3 originPos;
	private bool isClamp = false;
	private float minYaw;
	private float maxYaw;

	private float lerpFrom;
	private float lerpTo;
	private float lerpTime;
	private float lerpTimeFlag;

	private int dragFingerId = -1;
	private bool isMouseDragging = false;
	private Vector3 lastMousePos;
	private float yawSpeed = 0;

	private int shakeId = 0;

	public void carDieShake()
	{
		startShake(0.5f, 1.0f);
	}

	private float clampViewYaw(float targetYaw)
	{
		if (isClamp)
		{
			return Mathf.Clamp(targetYaw, minYaw, maxYaw);
		}
		return targetYaw;
	}

	private void applyRotation()
	{
		transform.eulerAngles = new Vector3(pitch, yaw, 0);
	}

	private void initOrigin()
	{
		if (!hasInit)
		{
			hasInit = true;
			originPos = transform.localPosition;
			pitch = transform.eulerAngles.x;
		}
	}

	private void onDrag(float deltaX)
	{
		float deltaYaw = deltaX / Screen.width * degreesPerScreenWidth * sensitivity;
		yaw += deltaYaw;
		if (isClamp)
		{
			yaw = Mathf.Clamp(yaw, minYaw - clampOverAngle, maxYaw + clampOverAngle);
		}
		if (Time.deltaTime > 0)
		{
			yawSpeed = deltaYaw / Time.deltaTime;
		}
		isLerpRotate = false;
		applyRotation();
	}

	private void onDragEnd()
	{
		// a slow drag leaves the view where it aims (up to clampOverAngle past the allowed sides)
		float target = yaw;
		if (Mathf.Abs(yawSpeed) > flickSpeed)
		{
			target = clampViewYaw((yawSpeed > 0 ? Mathf.Floor(yaw / 90 + 1) : Mathf.Ceil(yaw / 90 - 1)) * 90);
		}
		yawSpeed = 0;
		startLerp(target, lerpRotateTime);
	}

	private void onDragStart()
	{
		yawSpeed = 0;
		isLerpRotate = false;
	}

	public void rocketEmitShake()
	{
		startShake(0.08f, 0.2f);
	}

	public void setSensitivity(float normalizedSensitivity)
	{
		sensitivity = Mathf.Lerp(minSensitivity, maxSensitivity, normalizedSensitivity);
	}

	/// <summary>
	/// Faces the start side; a clamped view gets the range from the first to the last of
	/// GameStateController.canLookDirections (clockwise, canLookDirectionCount sides).
	/// </summary>
	public void setStartRotation(CarDirection startDirection, int canLookDirectionCount)
	{
		initOrigin();
		yaw = (int)startDirection * 90;
		isLerpRotate = false;
		dragFingerId = -1;
		isMouseDragging = false;

		GameStateController owner = MonoInstance<GameStateController>.instance;
		isClamp = owner != null && owner.isClampCameraAngle && owner.canLookDirections != null && owner.canLookDirections.Length > 0;
		if (isClamp)
		{
			float first = (int)owner.canLookDirections[0] * 90;
			if (first > yaw)
			{
				first -= 360;
			}
			minYaw = first;
			maxYaw = first + (Mathf.Max(canLookDirectionCount, 1) - 1) * 90;
		}
		applyRotation();
	}

	/// <summary>
	/// Blasts near the car (isFar false) shake the view harder than far ones.
	/// </summary>
	public void shakeExplode(bool isFar)
	{
		startShake(isFar ? 0.1f : 0.3f, 0.5f);
	}

	private IEnumerator shake(float amplitude, float duration, int id)
	{
		float timeFlag = 0;
		while (timeFlag < duration && id == shakeId)
		{
			timeFlag += Time.deltaTime;
			transform.localPosition = originPos + Random.insideUnitSphere * (amplitude * (1 - timeFlag / duration));
			yield return null;
		}
		if (id == shakeId)
		{
			transform.localPosition = originPos;
		}
	}

	private void startLerp(float targetYaw, float time)
	{
		lerpFrom = yaw;
		lerpTo = targetYaw;
		lerpTime = Mathf.Max(time, 0.01f);
		lerpTimeFlag = 0;
		isLerpRotate = true;
	}

	/// <summary>
	/// Turns to the nearest side over time seconds.
	/// </summary>
	public void startLerpRotate(float time)
	{
		startLerp(clampViewYaw(Mathf.Round(yaw / 90) * 90), time);
	}

	private void startShake(float amplitude, float duration)
	{
		initOrigin();
		shakeId++;
		// Coroutines keep running after the controller is disabled at game over.
		StartCoroutine(shake(amplitude, duration, shakeId));
	}

	private void updateInput()
	{
		if (Input.touchCount > 0)
		{
			TouchHelper touchHelper = MonoInstance<TouchHelper>.instance;
			for (int i = 0; i < Input.touchCount; i++)
			{
				Touch touch = Input.GetTouch(i);
				if (dragFingerId == -1)
				{
					if ((touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Moved)
						&& (touchHelper == null || !touchHelper.isTouchLocked(touch.fingerId)))
					{
						dragFingerId = touch.fingerId;
						if (touchHelper != null)
						{
							touchHelper.lockTouch(dragFingerId);
						}
						onDragStart();
					}
					else
					{
						continue;
					}
				}

				if (touch.fingerId == dragFingerId)
				{
					if (touch.phase == TouchPhase.Moved)
					{
						onDrag(touch.deltaPosition.x);
					}
					else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
					{
						if (touchHelper != null)
						{
							touchHelper.releaseTouch(dragFingerId);
						}
						dragFingerId = -1;
						onDragEnd();
					}
				}
			}
		}
		else if (dragFingerId != -1)
		{
			dragFingerId = -1;
			onDragEnd();
		}
		else if (Input.GetMouseButtonDown(0))
		{
			isMouseDragging = true;
			lastMousePos = Input.mousePosition;
			onDragStart();
		}
		else if (isMouseDragging)
		{
			if (Input.GetMouseButton(0))
			{
				Vector3 mousePos = Input.mousePosition;
				if (mousePos.x != lastMousePos.x)
				{
					onDrag(mousePos.x - lastMousePos.x);
				}
				lastMousePos = mousePos;
			}
			else
			{
				isMouseDragging = false;
				onDragEnd();
			}
		}
	}

	private void Update()
	{
		initOrigin();

		GameStateController owner = MonoInstance<GameStateController>.instance;
		if (owner != null && (owner.isPauseGame || owner.hasOver))
			return;

		updateInput();

		if (isLerpRotate)
		{
			lerpTimeFlag += Time.deltaTime;
			yaw = Mathf.Lerp(lerpFrom, lerpTo, lerpTimeFlag / lerpTime);
			applyRotation();
			if (lerpTimeFlag >= lerpTime)
			{
				isLerpRotate = false;
				MonoInstance<TutorialController>.instance.onGunnerCameraLookDirection(transform);
			}
		}
	}
}
