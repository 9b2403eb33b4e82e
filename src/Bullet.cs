using UnityEngine;

/// <summary>
/// A projectile that flies along its direction at speed and collides with the first collider on its
/// way; the subclass counts its life (timeFlag, distanceFlag) against timeToAlive and
/// distanceToAlive.
/// </summary>
public class Bullet : MonoBehaviour
{
	public float speed = 40.0f;
	public float timeToAlive = 5.0f;
	public float distanceToAlive = 150.0f;

	public float timeFlag;
	public float distanceFlag;
	public Vector3 direction = Vector3.forward;
	public Vector3 originScale = Vector3.one;
	public bool isFlying;

	public virtual void hide()
	{
		isFlying = false;
		gameObject.SetActive(false);
	}

	public virtual void onCollision(RaycastHit hitInfo)
	{
		hide();
	}

	public void reset()
	{
		timeFlag = 0;
		distanceFlag = 0;
		transform.localScale = originScale;
		show();
	}

	public void shoot(Vector3 _direction)
	{
		direction = _direction.normalized;
		isFlying = true;
	}

	public virtual void show()
	{
		if (!gameObject.activeSelf)
		{
			gameObject.SetActive(true);
		}
	}

	private void Awake()
	{
		originScale = transform.localScale;
	}

	/// <summary>
	/// Moves after the subclass's Update; a CollideObject closer than this frame's step, or the
	/// ground (y = 0), stops the flight at the hit point.
	/// </summary>
	private void LateUpdate()
	{
		if (!isFlying)
			return;

		float step = speed * Time.deltaTime;
		if (step <= 0)
			return;

		Vector3 from = transform.position;
		Vector3 to = from + direction * step;
		RaycastHit hitInfo;
		if (CollideObject.raycast(from, direction, step, out hitInfo) != null)
		{
			transform.position = hitInfo.point;
			isFlying = false;
			onCollision(hitInfo);
		}
		else if (to.y <= 0 && direction.y < 0)
		{
			hitInfo = new RaycastHit();
			hitInfo.point = from + direction * (from.y / -direction.y);
			transform.position = hitInfo.point;
			isFlying = false;
			onCollision(hitInfo);
		}
		else
		{
			transform.position = to;
		}
	}
}
