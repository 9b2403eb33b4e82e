using UnityEngine;

/// <summary>
/// Keeps the values of the last smoothTime seconds (at most capacity samples) and gives their
/// time-weighted average as smoothValue.
/// </summary>
public class FloatQueue
{
	public float realValue;
	public float smoothValue;

	private float[] values;
	private float[] times;
	private int head;
	private int count;
	private float totalTime;
	private float smoothTime;

	public FloatQueue(int capacity, float _smoothTime)
	{
		values = new float[capacity];
		times = new float[capacity];
		smoothTime = _smoothTime;
	}

	public void reset()
	{
		head = 0;
		count = 0;
		totalTime = 0f;
		realValue = 0f;
		smoothValue = 0f;
	}

	public void setSmoothTime(float _smoothTime)
	{
		smoothTime = _smoothTime;
	}

	/// <summary>
	/// Refills the window with one value, so smoothing continues from it without a jump.
	/// </summary>
	public void setSmoothVaule(float value)
	{
		reset();
		push(value, smoothTime);
		realValue = value;
		smoothValue = value;
	}

	public void update(float value, float deltaTime)
	{
		realValue = value;
		push(value, deltaTime);

		// The oldest samples go once the newer ones alone cover the smoothing time.
		while (count > 1 && totalTime - times[head] >= smoothTime)
		{
			totalTime -= times[head];
			head = (head + 1) % values.Length;
			count--;
		}

		if (totalTime <= 0f)
		{
			smoothValue = value;
			return;
		}

		float sum = 0f;
		for (int i = 0; i < count; i++)
		{
			int index = (head + i) % values.Length;
			sum += values[index] * times[index];
		}
		smoothValue = sum / totalTime;
	}

	private void push(float value, float deltaTime)
	{
		if (count == values.Length)
		{
			totalTime -= times[head];
			head = (head + 1) % values.Length;
			count--;
		}

		int tail = (head + count) % values.Length;
		values[tail] = value;
		times[tail] = deltaTime;
		totalTime += deltaTime;
		count++;
	}
}
