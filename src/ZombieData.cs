using UnityEngine;

/// <summary>
/// The gunner levels, read once from the level data file. Level index n is the n-th gunner mission
/// (GameController.getGunnerLevelIndex).
/// </summary>
public class ZombieData
{
	public const string LEVEL_DATA_FILE = "gunner_level_data";

	private static ZombieLevelData[] levelDataList;

	public static ZombieLevelData getLevelData(int levelIndex)
	{
		// LevelDataParser keeps adding to its lists, so the file is parsed only once.
		if (levelDataList == null || levelDataList.Length == 0)
		{
			levelDataList = LevelDataParser.parse(LEVEL_DATA_FILE);
		}

		if (levelDataList.Length == 0)
		{
			Debug.LogError("no gunner level data");
			return null;
		}

		if (levelIndex < 0 || levelIndex >= levelDataList.Length)
		{
			Debug.LogWarning("gunner level " + levelIndex + " not in data, use the nearest");
			levelIndex = Mathf.Clamp(levelIndex, 0, levelDataList.Length - 1);
		}
		return levelDataList[levelIndex];
	}
}
