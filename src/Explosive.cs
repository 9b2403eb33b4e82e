/*
 * throwTo fixes the start point and a ground target, and Update then drives the object every
 * frame. During the flight it moves along a straight line with a lift added on top. On landing, a
 * grenade explodes at once and a landmine switches to checking the current zombies each frame. The
 * explosion hands the object back to FactoryController, so one pooled object can be thrown again.
 */
using UnityEngine;

/// <summary>
/// A thrown hand grenade or a set landmine: it flies in an arc to its ground point in flyTime; the
/// grenade explodes there, the mine waits for a zombie within triggerRadius. The explosion hurts
/// every CollideObject within damageRadius.
/// </summary>
public class Explosive : MonoBehaviour
{
	public ObjectType type = ObjectType.HAND_GRENADE;
	public ZombieDieType dieType = ZombieDieType.HAND_GRENADE;
	public bool isLandmine = false;
	public float damage = 150;
	public float damageRadius = 6;
	public float triggerRadius = 1.5f;
	public float flyTime = 1.0f;
	public float arcHeight = 3.0f;

	private Vector3 startPos;
	private Vector3 targetPos;
	private float timeFlag;
	private bool isFlying;
	private bool isSet;

	public void throwTo(Vector3 _targetPos)
	{
		startPos = transform.position;
		// The target's y is set to 0 so the object lands on the ground plane, and the mine's
		// trigger distance is measured from this point.
		targetPos = new Vector3(_targetPos.x, 0, _targetPos.z);
		timeFlag = 0;
		isFlying = true;
		isSet = false;
	}

	private void explode()
	{
		// The flag is cleared first so a set mine stops checking zombies, and throwTo sets both
		// flags again when the pooled object is reused.
		isSet = false;
		Vector3 explodePos = transform.position;
		MonoInstance<FactoryController>.instance.create(ObjectType.PARTICLE_EXPLOSION, explodePos);

		Collider[] colliders = Physics.OverlapSphere(explodePos, damageRadius);
		for (int i = 0; i < colliders.Length; i++)
		{
			CollideObject ojExploded = colliders[i].GetComponent<CollideObject>();
			if (ojExploded != null)
			{
				ojExploded.dieType = dieType;
				ojExploded.onExplosion(ojExploded.transform.position - explodePos, damage);
			}
		}

		// The test is true when the explosion is 20 or more units from the world origin, and
		// comparing sqrMagnitude with 400 avoids a square root.
		MonoInstance<CameraController>.instance.shakeExplode(explodePos.sqrMagnitude >= 20 * 20);
		MonoInstance<AudioController>.instance.play(AudioType.EXPLODE);
		MonoInstance<FactoryController>.instance.recycle(type, gameObject);
	}

	private void Update()
	{
		if (isFlying)
		{
			timeFlag += Time.deltaTime;
			float t = Mathf.Clamp01(timeFlag / flyTime);
			// 4t(1−t) is 0 at both ends and 1 at t = 0.5, so with arcHeight 3 the object is 3
			// units above the line halfway through and 2.25 units above it at t = 0.25.
			transform.position = Vector3.Lerp(startPos, targetPos, t) + Vector3.up * (arcHeight * 4 * t * (1 - t));
			if (t >= 1)
			{
				isFlying = false;
				if (isLandmine)
				{
					isSet = true;
				}
				else
				{
					explode();
				}
			}
		}
		else if (isSet)
		{
			foreach (Zombie zombie in MonoInstance<ZombieListGetter>.instance.currentZombies)
			{
				// Squared distances are compared, so with triggerRadius 1.5 a zombie closer than
				// 2.25 squared units sets the mine off.
				if ((zombie.getPos() - targetPos).sqrMagnitude < triggerRadius * triggerRadius)
				{
					explode();
					// The object has just been recycled, so the loop stops here to explode only
					// once.
					break;
				}
			}
		}
	}
}
