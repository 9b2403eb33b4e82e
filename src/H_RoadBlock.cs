using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A road block (layer H_RoadBlock) standing on the road as it passes the car. It stays a
/// kinematic body until the car hits it head on, then it becomes a physics body the car pushes
/// away.
/// </summary>
public class H_RoadBlock : H_MovableObject
{
	private const float TUTORIAL_HINT_DISTANCE = 60f;

	public int type;

	private bool hasNotifyTutorial;
	private bool isTouchCar;
	private List<H_Zombie> touchZombies = new List<H_Zombie>();

	public void reset()
	{
		isMoving = true;
		speed = 0f;
		hasNotifyTutorial = false;
		isTouchCar = false;
		touchZombies.Clear();

		transform.rotation = Quaternion.identity;
		if (rigidbody != null)
		{
			rigidbody.isKinematic = true;
			rigidbody.useGravity = false;
			rigidbody.velocity = Vector3.zero;
			rigidbody.angularVelocity = Vector3.zero;
		}
	}

	public void setToRigidbody()
	{
		if (rigidbody != null)
		{
			rigidbody.isKinematic = false;
			rigidbody.useGravity = true;
		}
	}

	public override void onMoveOver()
	{
		MonoInstance<H_RoadBlockCreator>.instance.recycle(this);
	}

	private void Update()
	{
		base.Update();

		if (!hasNotifyTutorial && transform.position.z < TUTORIAL_HINT_DISTANCE)
		{
			hasNotifyTutorial = true;
			MonoInstance<TutorialController>.instance.onHighwayAppearBlock(this);
		}

		checkTouch();
	}

	/// <summary>
	/// Sends OnTriggerEnter the frame the block's bounds start to overlap the car's or a hanging
	/// zombie's collider, as the physics engine does for a trigger; both receivers ignore a repeated
	/// enter from the same block.
	/// </summary>
	private void checkTouch()
	{
		if (collider == null || !collider.enabled)
		{
			return;
		}

		Bounds bounds = collider.bounds;
		H_Car car = MonoInstance<H_Car>.instance;

		if (car.collider != null)
		{
			bool isTouch = bounds.Intersects(car.collider.bounds);
			if (isTouch && !isTouchCar)
			{
				car.SendMessage("OnTriggerEnter", collider, SendMessageOptions.DontRequireReceiver);
			}
			isTouchCar = isTouch;
		}

		checkZombiesTouch(bounds, car.leftZombies);
		checkZombiesTouch(bounds, car.rightZombies);

		for (int i = touchZombies.Count - 1; i >= 0; i--)
		{
			H_Zombie zombie = touchZombies[i];
			if (zombie == null || zombie.hasDie || zombie.collider == null || !bounds.Intersects(zombie.collider.bounds))
			{
				touchZombies.RemoveAt(i);
			}
		}
	}

	private void checkZombiesTouch(Bounds bounds, H_Zombie[] zombies)
	{
		foreach (H_Zombie zombie in zombies)
		{
			if (zombie != null && !zombie.hasDie && zombie.collider != null && !touchZombies.Contains(zombie)
				&& bounds.Intersects(zombie.collider.bounds))
			{
				touchZombies.Add(zombie);
				zombie.SendMessage("OnTriggerEnter", collider, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
