using UnityEngine;

/// <summary>
/// Ring on the ground round the car that marks a weapon's damage radius in metres.
/// </summary>
public class AttackRange : MonoInstance<AttackRange>
{
	public Transform range;

	/// <summary>
	/// Local scale per metre of radius, as for the shock wave ring.
	/// </summary>
	public float factorMeterToScale = 0.2f;

	public void hide()
	{
		if (range != null)
		{
			range.gameObject.SetActive(false);
		}
	}

	public void show(float radius)
	{
		if (range != null)
		{
			range.gameObject.SetActive(true);
			range.localScale = new Vector3(radius * factorMeterToScale, 1, radius * factorMeterToScale);
		}
	}
}
