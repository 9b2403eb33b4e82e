/*
 * Keeps a wheel from sinking below the world height it had at Start, using that height as the
 * radius, and holds it centred on its parent in local x and z.
 */
using UnityEngine;

public class H_WheelSpring : MonoBehaviour
{
	public Transform wheel;
	private float wheelRadius;

	public float maxOffset=0.15f;

	public void reset()
	{
		wheel.localPosition=new Vector3(0, 0, 0);
	}
	
	void Start ()
	{
		// The world y at Start is taken as the resting height for the wheel.
		wheelRadius=wheel.position.y;
	}
	
	void Update ()
	{
		if(wheel.position.y < wheelRadius)
		{
			wheel.position=new Vector3(wheel.position.x, wheelRadius, wheel.position.z);
			wheel.localPosition=new Vector3(0.0f, wheel.localPosition.y,0.0f);
		}
		else if(wheel.localPosition.y > -maxOffset)
		{
			wheel.position=new Vector3(wheel.position.x, wheelRadius, wheel.position.z);
			wheel.localPosition=new Vector3(0.0f, wheel.localPosition.y,0.0f);
		}
	}
}
