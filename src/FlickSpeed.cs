/// <summary>
/// Speed of a drag from its recent samples: the distance moved over the last timeSpan seconds
/// divided by that time, using at most capacity samples.
/// </summary>
public class FlickSpeed
{
	private float[] distances;
	private float[] deltaTimes;
	private int count = 0;
	private int head = 0;
	private float timeSpan;

	public FlickSpeed(int capacity, float _timeSpan)
	{
		distances = new float[capacity];
		deltaTimes = new float[capacity];
		timeSpan = _timeSpan;
	}

	public void update(float distance, float deltaTime)
	{
		distances[head] = distance;
		deltaTimes[head] = deltaTime;
		head = (head + 1) % distances.Length;
		if (count < distances.Length)
		{
			count++;
		}
	}

	/// <summary>
	/// Newest samples first, until timeSpan is covered. 0 with no time recorded.
	/// </summary>
	public float getSpeed()
	{
		float distanceSum = 0;
		float timeSum = 0;
		for (int i = 0; i < count && timeSum < timeSpan; i++)
		{
			int index = (head - 1 - i + distances.Length) % distances.Length;
			distanceSum += distances[index];
			timeSum += deltaTimes[index];
		}
		if (timeSum <= 0)
		{
			return 0;
		}
		return distanceSum / timeSum;
	}

	public void reset()
	{
		count = 0;
		head = 0;
	}
}
