/// <summary>
/// Graphics quality setting; at LOW, dead zombies leave no blood decals.
/// </summary>
public enum QualityLevel
{
	LOW,
	MIDDLE,
	HIGH
}
