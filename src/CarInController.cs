using UnityEngine;

/// <summary>
/// The car driving in to its place before a gunner mission: it moves the car from startOffset
/// behind its place to the place in carInTime, then hands over to the prepare screen
/// (GameStateController.init) and removes itself.
/// </summary>
public class CarInController : MonoInstance<CarInController>
{
	public Transform carTrans;
	public Vector3 startOffset = new Vector3(0, 0, -40);
	public float carInTime = 3.0f;

	private Vector3 endPos;
	private float timeFlag;
	private bool isCarIn = false;

	public void destroy()
	{
		if (isCarIn && carTrans != null)
		{
			carTrans.position = endPos;
		}
		isCarIn = false;
		Destroy(gameObject);
	}

	public void startCarIn()
	{
		if (carTrans == null && MonoInstance<Car>.instance != null)
		{
			carTrans = MonoInstance<Car>.instance.transform;
		}

		timeFlag = 0;
		isCarIn = true;
		if (carTrans != null)
		{
			endPos = carTrans.position;
			carTrans.position = endPos + startOffset;
		}
		MonoInstance<AudioController>.instance.play(AudioType.CAR_ENGINE);
	}

	private void Update()
	{
		if (!isCarIn)
			return;

		timeFlag += Time.deltaTime;
		float t = Mathf.Clamp01(timeFlag / carInTime);
		t = t * (2 - t);
		if (carTrans != null)
		{
			carTrans.position = Vector3.Lerp(endPos + startOffset, endPos, t);
		}

		if (timeFlag >= carInTime)
		{
			MonoInstance<AudioController>.instance.play(AudioType.CAR_BRAKE);
			destroy();
			MonoInstance<GameStateController>.instance.init();
		}
	}
}
