using UnityEngine;

/// <summary>
/// An AnimationCurve sampled over time 0..1 into a table, for cheap lookups and the inverse
/// lookup getFirstTimeByValue. A symmetric curve is taken as odd: a negative time or value reads
/// the curve at its positive and gives the result negated, so a curve drawn for 0..1 serves
/// -1..1.
/// </summary>
public class MyCurve
{
	private float[] samples;
	private bool isSymmetric;

	public MyCurve(AnimationCurve curve) : this(curve, 100, false)
	{
	}

	public MyCurve(AnimationCurve curve, int sampleAmounts, bool _isSymmetric)
	{
		isSymmetric = _isSymmetric;
		samples = new float[sampleAmounts + 1];
		for (int i = 0; i <= sampleAmounts; i++)
		{
			samples[i] = curve.Evaluate((float)i / sampleAmounts);
		}
	}

	/// <summary>
	/// Times outside 0..1 are clamped to it.
	/// </summary>
	public float evaluate(float time)
	{
		if (isSymmetric && time < 0)
		{
			return -evaluate(-time);
		}
		float pos = Mathf.Clamp01(time) * (samples.Length - 1);
		int index = (int)pos;
		if (index >= samples.Length - 1)
		{
			return samples[samples.Length - 1];
		}
		return Mathf.Lerp(samples[index], samples[index + 1], pos - index);
	}

	/// <summary>
	/// The first time at which the curve reaches value, 0 if it starts there or above, 1 if it
	/// never does.
	/// </summary>
	public float getFirstTimeByValue(float value)
	{
		if (isSymmetric && value < 0)
		{
			return -getFirstTimeByValue(-value);
		}
		if (samples[0] >= value)
		{
			return 0;
		}
		for (int i = 1; i < samples.Length; i++)
		{
			if (samples[i] >= value)
			{
				float t = (value - samples[i - 1]) / (samples[i] - samples[i - 1]);
				return (i - 1 + t) / (samples.Length - 1);
			}
		}
		return 1;
	}
}
