using UnityEngine;

/// <summary>
/// Health bar floating upOffset above its target; the bar's x scale is the remaining share of health.
/// </summary>
public class HealthProgress : MonoBehaviour
{
	public Transform target;
	public float upOffset = 2.0f;
	public Transform bar;
	public float progress = 1.0f;

	public void updateProgress(float current, float total)
	{
		progress = total > 0 ? Mathf.Clamp01(current / total) : 0;
		if (bar != null)
		{
			bar.localScale = new Vector3(progress, bar.localScale.y, bar.localScale.z);
		}
		follow();
	}

	private void follow()
	{
		if (target != null)
		{
			transform.position = target.position + Vector3.up * upOffset;
			if (Camera.main != null)
			{
				transform.rotation = Camera.main.transform.rotation;
			}
		}
	}

	private void LateUpdate()
	{
		follow();
	}
}
