using UnityEngine;

/// <summary>
/// The laser's beam along the view: while shown it burns each zombie whose body the beam passes
/// within the emitter's attack width, property_damage per second.
/// </summary>
public class Laser : MonoBehaviour
{
	public LaserEmitter emitter;
	public Renderer beam;
	public float zombieRadius = 0.5f;
	public float maxDistance = 100.0f;
	public bool isShowing = false;

	public void hide()
	{
		isShowing = false;
		if (beam != null)
		{
			beam.enabled = false;
		}
	}

	public void show()
	{
		isShowing = true;
		if (beam != null)
		{
			beam.enabled = true;
		}
	}

	private void Update()
	{
		if (!isShowing || emitter == null)
			return;

		Transform cameraTrans = Camera.main.transform;
		Vector3 origin = new Vector3(cameraTrans.position.x, 0, cameraTrans.position.z);
		Vector3 forward = cameraTrans.forward;
		forward.y = 0;
		forward.Normalize();

		float damage = emitter.property_damage * Time.deltaTime;
		float width = emitter.property_attackWidth + zombieRadius;
		Zombie[] zombies = MonoInstance<ZombieListGetter>.instance.currentZombies.ToArray();
		foreach (Zombie zombie in zombies)
		{
			Vector3 toZombie = zombie.getPos() - origin;
			float along = Vector3.Dot(toZombie, forward);
			if (along > 0 && along < maxDistance && (toZombie - forward * along).magnitude < width)
			{
				zombie.dieType = ZombieDieType.LASER;
				zombie.onExplosion(forward, damage);
			}
		}
	}
}
