/// <summary>
/// One gunner level as LevelDataParser reads it: the level's tasks (0-based task indices and their
/// conditions), how many directions the view may face, the preset counts, and its waves with the
/// delay before each.
/// </summary>
public class ZombieLevelData
{
	public int[] levelTaskIndexList;
	public float[] levelTaskConditionList;
	public int canLookDirectionCount = 4;
	public int[] presetCountList;
	public ZombieWaveData[] waveDataList;
	public float[] waveStartTimeList;
}
