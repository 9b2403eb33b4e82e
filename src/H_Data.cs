using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Highway level data read from text files. A line starting with "level" opens a level (or an
/// endless stage): distance#task indices#task conditions. Each following "zombie" line adds the
/// next zombie type: create probability#health#shake power step#bonus probability#bonus
/// probabilities by BonusType#bonus count ranges by BonusType (min:max).
/// </summary>
public class H_Data
{
	private const string LEVEL_FILE_NAME = "H_LevelData";

	private static string levelName = "level";
	private static string zombieName = "zombie";

	private static H_LevelData[] levelDataList;
	private static H_LevelData[] endlessLevelDataList;
	private static H_ZombieProperty[] currentZombiePropertyList;

	private static List<H_LevelData> parsingLevelList = new List<H_LevelData>();
	private static List<H_ZombieProperty> parsingZombieList = new List<H_ZombieProperty>();

	private static void deserialize(string line)
	{
		if (line.Length <= 1)
		{
			return;
		}

		if (line.StartsWith(levelName))
		{
			onEndLevel();

			string[] args = line.Substring(levelName.Length).Split('#');
			H_LevelData levelData = new H_LevelData();
			levelData.distance = DataParser.parseFloat(args[0].Trim());

			// Task indices are written 1-based in the file and stored 0-based.
			levelData.levelTaskIndexList = DataParser.parseIntArray(args.Length > 1 ? args[1] : string.Empty);
			for (int i = 0; i < levelData.levelTaskIndexList.Length; i++)
			{
				levelData.levelTaskIndexList[i]--;
			}
			levelData.levelTaskConditionList = DataParser.parseFloatArray(args.Length > 2 ? args[2] : string.Empty);

			parsingLevelList.Add(levelData);
		}
		else if (line.StartsWith(zombieName))
		{
			string[] args = line.Substring(zombieName.Length).Split('#');
			H_ZombieProperty property = new H_ZombieProperty();
			property.createProbability = DataParser.parseFloat(args[0].Trim());
			property.health = int.Parse(args[1].Trim());
			property.shakePowerStep = DataParser.parseFloat(args[2].Trim());
			property.probabilityBonus = DataParser.parseFloat(args[3].Trim());
			property.bonusProbabilityList = DataParser.parseFloatArray(args[4]);

			float[] ranges = DataParser.parseFloatArray(args[5].Replace(':', ','));
			property.bonusCountRangeList = new Vector2[ranges.Length / 2];
			for (int i = 0; i < property.bonusCountRangeList.Length; i++)
			{
				property.bonusCountRangeList[i] = new Vector2(ranges[i * 2], ranges[i * 2 + 1]);
			}

			parsingZombieList.Add(property);
		}
	}

	private static void onEndLevel()
	{
		if (parsingLevelList.Count != 0)
		{
			parsingLevelList[parsingLevelList.Count - 1].zombiePropertyList = parsingZombieList.ToArray();
		}
		parsingZombieList.Clear();
	}

	private static H_LevelData[] parse(string fileName)
	{
		parsingLevelList.Clear();
		parsingZombieList.Clear();
		DataParser.parseText(fileName, deserialize);
		onEndLevel();
		return parsingLevelList.ToArray();
	}

	/// <summary>
	/// The endless stages come from the lines DataParser.parseEndless_Highway keeps; it is run here
	/// when nothing has been read yet.
	/// </summary>
	private static void parseEndless()
	{
		if (DataParser.endlessHighwayLines.Count == 0)
		{
			DataParser.parseEndless_Highway();
		}

		parsingLevelList.Clear();
		parsingZombieList.Clear();
		foreach (string line in DataParser.endlessHighwayLines)
		{
			deserialize(line);
		}
		onEndLevel();
		endlessLevelDataList = parsingLevelList.ToArray();
	}

	/// <summary>
	/// Indices past the last level give the last level.
	/// </summary>
	public static H_LevelData getLevelData(int index)
	{
		if (levelDataList == null || levelDataList.Length == 0)
		{
			levelDataList = parse(LEVEL_FILE_NAME);
		}
		return levelDataList[Mathf.Clamp(index, 0, levelDataList.Length - 1)];
	}

	/// <summary>
	/// Stages past the last one repeat the last one.
	/// </summary>
	public static H_LevelData getEndlessLevelData(int stage)
	{
		if (endlessLevelDataList == null || endlessLevelDataList.Length == 0)
		{
			parseEndless();
		}
		return endlessLevelDataList[Mathf.Clamp(stage, 0, endlessLevelDataList.Length - 1)];
	}

	public static H_LevelData getCurrentLevelData()
	{
		H_GameStateController controller = MonoInstance<H_GameStateController>.instance;
		if (controller != null && controller.isEndless)
		{
			return getEndlessLevelData(controller.endlessStage);
		}
		return getLevelData(GameController.getHighwayLevelIndex());
	}

	/// <summary>
	/// Takes the zombie types of the level about to be played.
	/// </summary>
	public static void initZombie()
	{
		currentZombiePropertyList = getCurrentLevelData().zombiePropertyList;
	}

	public static H_ZombieProperty getZombieProperty(int type)
	{
		if (currentZombiePropertyList == null)
		{
			initZombie();
		}
		return currentZombiePropertyList[Mathf.Clamp(type, 0, currentZombiePropertyList.Length - 1)];
	}

	public static H_ZombieProperty getZombieProperty(int type, int stage)
	{
		H_ZombieProperty[] list = getEndlessLevelData(stage).zombiePropertyList;
		return list[Mathf.Clamp(type, 0, list.Length - 1)];
	}
}
