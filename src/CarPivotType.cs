/// <summary>
/// Three values, LEFT, MIDDLE and RIGHT, numbered 0, 1 and 2.
/// </summary>
public enum CarPivotType
{
	LEFT,
	MIDDLE,
	RIGHT
}
