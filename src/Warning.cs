using UnityEngine;

/// <summary>
/// Screen-edge warnings: when the car is attacked from a side that the view does not face, the
/// marker toward that side (indexed right, back, left of the view) flashes for showTime.
/// </summary>
public class Warning : MonoInstance<Warning>
{
	public GameObject[] directionWarnings;
	public float showTime = 1.0f;

	private float[] remainTimes = new float[3];

	/// <summary>
	/// The side the view faces now, from the camera's yaw.
	/// </summary>
	public static CarDirection getLookDirection()
	{
		float yaw = Mathf.Repeat(Camera.main.transform.eulerAngles.y + 45, 360);
		return (CarDirection)(Mathf.FloorToInt(yaw / 90) % 4);
	}

	public void reset()
	{
		for (int i = 0; i < remainTimes.Length; i++)
		{
			remainTimes[i] = 0;
			setWarningActive(i, false);
		}
	}

	private void setWarningActive(int index, bool isActive)
	{
		if (directionWarnings != null && index < directionWarnings.Length && directionWarnings[index] != null)
		{
			directionWarnings[index].SetActive(isActive);
		}
	}

	public void showWarning(CarDirection attackDirection)
	{
		if (attackDirection == CarDirection.NULL)
			return;

		int relative = ((int)attackDirection - (int)getLookDirection() + 4) % 4;
		if (relative == 0)
			return;

		remainTimes[relative - 1] = showTime;
		setWarningActive(relative - 1, true);
	}

	private void Start()
	{
		reset();
	}

	private void Update()
	{
		for (int i = 0; i < remainTimes.Length; i++)
		{
			if (remainTimes[i] > 0)
			{
				remainTimes[i] -= Time.deltaTime;
				if (remainTimes[i] <= 0)
				{
					setWarningActive(i, false);
				}
			}
		}
	}
}
