using UnityEngine;

/// <summary>
/// Gives its object back to the FactoryController once it has been active for duration seconds.
/// </summary>
public class AutoRecycler : MonoBehaviour
{
	public ObjectType type;
	public float duration = 1f;

	private float timeFlag;

	void OnEnable()
	{
		timeFlag = 0;
	}

	void Update()
	{
		timeFlag += Time.deltaTime;
		if (timeFlag > duration)
		{
			timeFlag = 0;
			MonoInstance<FactoryController>.instance.recycle(type, gameObject);
		}
	}
}
