using UnityEngine;

/// <summary>
/// Something standing on the highway. The car stays at z 0 and the world passes it, so each frame
/// the object goes back by the car's forward speed and forward by its own speed; once behind
/// moveOverZ it stops and onMoveOver is called.
/// </summary>
public class H_MovableObject : MonoBehaviour
{
	public float speed;
	public bool isMoving;
	public float moveOverZ = -20f;

	public virtual void onMoveOver()
	{
	}

	public void Update()
	{
		if (isMoving)
		{
			float deltaTime = Time.deltaTime;
			transform.position += transform.forward * speed * deltaTime - Vector3.forward * H_Car.speed_Z * deltaTime;

			if (transform.position.z < moveOverZ)
			{
				isMoving = false;
				onMoveOver();
			}
		}
	}
}
