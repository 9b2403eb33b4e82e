using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Something that bullets, rays and explosions hit: found by GetComponent on the collider that was
/// hit, or by raycast among the enabled ones. dieType is set by the weapon before it deals the
/// damage.
/// </summary>
public class CollideObject : MonoBehaviour
{
	private static List<CollideObject> activeObjects = new List<CollideObject>();

	public ZombieDieType dieType = ZombieDieType.NULL;

	/// <summary>
	/// Height of the body's centre above the object's origin.
	/// </summary>
	public float centerHeight = 1.0f;

	public virtual Vector3 getCenter()
	{
		return transform.position + Vector3.up * centerHeight;
	}

	public virtual void onBulletHit(Vector3 hitPoint, float damage)
	{
	}

	public virtual void onExplosion(Vector3 direction, float damage)
	{
	}

	/// <summary>
	/// The nearest enabled CollideObject whose collider the ray meets within maxDistance, or null.
	/// Only these are tested, so the screen's button colliders never stop a shot.
	/// </summary>
	public static CollideObject raycast(Vector3 origin, Vector3 direction, float maxDistance, out RaycastHit hitInfo)
	{
		hitInfo = new RaycastHit();
		CollideObject nearest = null;
		float nearestDistance = maxDistance;
		Ray ray = new Ray(origin, direction);

		for (int i = activeObjects.Count - 1; i >= 0; i--)
		{
			CollideObject obj = activeObjects[i];
			if (obj == null)
			{
				activeObjects.RemoveAt(i);
				continue;
			}

			Collider objCollider = obj.collider;
			RaycastHit hit;
			if (objCollider != null && objCollider.enabled && objCollider.Raycast(ray, out hit, nearestDistance))
			{
				nearest = obj;
				nearestDistance = hit.distance;
				hitInfo = hit;
			}
		}
		return nearest;
	}

	private void OnDisable()
	{
		activeObjects.Remove(this);
	}

	private void OnEnable()
	{
		if (!activeObjects.Contains(this))
		{
			activeObjects.Add(this);
		}
	}
}
