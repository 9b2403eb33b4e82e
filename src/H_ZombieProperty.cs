using UnityEngine;

/// <summary>
/// One zombie type of a highway level: how often it is created and how it fights and rewards.
/// </summary>
public class H_ZombieProperty
{
	public float createProbability;
	public int health;
	public float shakePowerStep;
	public float probabilityBonus;
	// indexed by (int)BonusType
	public float[] bonusProbabilityList;
	public Vector2[] bonusCountRangeList;
}
