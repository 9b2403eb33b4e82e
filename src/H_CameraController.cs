using UnityEngine;

/// <summary>
/// The camera rig behind the car. It follows the car sideways; deltaFactor eases the following
/// back in from 0 to 1 over a second after it is cleared (as the car leaves the road). At the start
/// of a drive showFeature sweeps the rig in from featureOffset over featureTime.
/// </summary>
public class H_CameraController : MonoInstance<H_CameraController>
{
	public Transform target;
	public float followSpeed = 4f;
	public float deltaFactor = 1f;

	public Vector3 featureOffset = new Vector3(0f, 4f, 12f);
	public float featureTime = 1.5f;

	private Vector3 originPos;
	private Quaternion originRotation;
	private float featureTimeFlag = -1f;

	private void Start()
	{
		originPos = transform.position;
		originRotation = transform.rotation;
		if (target == null)
		{
			target = MonoInstance<H_Car>.instance.carRoot;
		}
	}

	public void backToOrigin()
	{
		transform.position = originPos;
		transform.rotation = originRotation;
		deltaFactor = 0f;
		featureTimeFlag = -1f;
	}

	public void showFeature()
	{
		featureTimeFlag = 0f;
		deltaFactor = 1f;
		transform.position = originPos + featureOffset;
	}

	private void LateUpdate()
	{
		float deltaTime = Time.deltaTime;
		deltaFactor = Mathf.Clamp01(deltaFactor + deltaTime);

		Vector3 pos = originPos;
		pos.x = transform.position.x;
		if (target != null)
		{
			pos.x = Mathf.Lerp(pos.x, originPos.x + target.position.x, Mathf.Clamp01(deltaFactor * followSpeed * deltaTime));
		}

		if (featureTimeFlag >= 0f)
		{
			featureTimeFlag += deltaTime;
			float t = Mathf.Clamp01(featureTimeFlag / featureTime);
			// 先快后慢
			t = 1f - (1f - t) * (1f - t);
			pos += featureOffset * (1f - t);
			if (t >= 1f)
			{
				featureTimeFlag = -1f;
			}
		}

		transform.position = pos;
	}
}
