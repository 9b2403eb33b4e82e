using UnityEngine;

/// <summary>
/// Something that bullets, rays and explosions hit: found by GetComponent on the collider that was
/// hit. dieType is set by the weapon before it deals the damage.
/// </summary>
public class CollideObject : MonoBehaviour
{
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
}
