/// <summary>
/// One highway level (or one endless stage): the distance to drive, its tasks and its zombie types.
/// </summary>
public class H_LevelData
{
	public float distance;
	public int[] levelTaskIndexList;
	public float[] levelTaskConditionList;
	// indexed by zombie type
	public H_ZombieProperty[] zombiePropertyList;
}
