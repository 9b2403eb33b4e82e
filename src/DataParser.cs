using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Reads the text data files (Resources/&lt;fileName&gt;.txt) line by line, and holds what the endless
/// modes read from theirs.
/// </summary>
public class DataParser
{
	public delegate void LineParser(string line);

	public const string ENDLESS_GUNNER_FILE = "endless_gunner";
	public const string ENDLESS_HIGHWAY_FILE = "endless_highway";

	private const string STAGE_NAME = "stage";
	private const string WAVE_NAME = "wave";

	/// <summary>
	/// One endless gunner stage: its waves and the delay before each; every later stage brings
	/// endlessGunnerAmountsAddPerStage times more zombies per spawn entry.
	/// </summary>
	public static ZombieWaveData[] endlessGunnerWaveDataList = new ZombieWaveData[0];
	public static float[] endlessGunnerWaveStartTimeList = new float[0];
	public static float endlessGunnerAmountsAddPerStage = 0;

	/// <summary>
	/// The endless highway file, one entry per line that has content; the highway reads it from here.
	/// </summary>
	public static List<string> endlessHighwayLines = new List<string>();

	private static List<ZombieWaveData> waveDataList = new List<ZombieWaveData>();
	private static List<float> waveStartTimeList = new List<float>();
	private static List<float> spawnStartTimeList = new List<float>();
	private static List<int> spawnTypeList = new List<int>();
	private static List<List<float>> spawnProbabilityList = new List<List<float>>();
	private static List<int> spawnAmountsList = new List<int>();
	private static List<float> spawnCreateTimeList = new List<float>();

	/// <summary>
	/// Rows become the first index; short rows leave default values at their end.
	/// </summary>
	public static T[,] convert2DList2Array<T>(List<List<T>> list)
	{
		int columns = 0;
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i].Count > columns)
			{
				columns = list[i].Count;
			}
		}

		T[,] result = new T[list.Count, columns];
		for (int i = 0; i < list.Count; i++)
		{
			for (int j = 0; j < list[i].Count; j++)
			{
				result[i, j] = list[i][j];
			}
		}
		return result;
	}

	/// <summary>
	/// Endless gunner file: a "stage" line with the growth per stage, then "wave" lines (the delay
	/// before the wave) each followed by spawn lines in the level data format.
	/// </summary>
	public static void parseEndless_Gunner()
	{
		waveDataList.Clear();
		waveStartTimeList.Clear();
		clearSpawnLists();

		parseText(ENDLESS_GUNNER_FILE, deserializeEndlessGunner);
		if (waveStartTimeList.Count != 0)
		{
			onEndWave();
		}

		endlessGunnerWaveDataList = waveDataList.ToArray();
		endlessGunnerWaveStartTimeList = waveStartTimeList.ToArray();
		waveDataList.Clear();
		waveStartTimeList.Clear();
	}

	public static void parseEndless_Highway()
	{
		endlessHighwayLines.Clear();
		parseText(ENDLESS_HIGHWAY_FILE, deserializeEndlessHighway);
	}

	public static float parseFloat(string text)
	{
		text = text.Trim().TrimEnd('f', 'F');
		return float.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Numbers separated by commas, optionally in braces, e.g. "{0.5,0.8}"; empty text gives an empty
	/// array.
	/// </summary>
	public static float[] parseFloatArray(string text)
	{
		string[] items = splitArray(text);
		float[] result = new float[items.Length];
		for (int i = 0; i < items.Length; i++)
		{
			result[i] = parseFloat(items[i]);
		}
		return result;
	}

	public static int[] parseIntArray(string text)
	{
		string[] items = splitArray(text);
		int[] result = new int[items.Length];
		for (int i = 0; i < items.Length; i++)
		{
			result[i] = int.Parse(items[i], CultureInfo.InvariantCulture);
		}
		return result;
	}

	/// <summary>
	/// Hands each line, trimmed, to the parser; lines starting with "//" are comments. A missing file
	/// logs an error and gives no lines.
	/// </summary>
	public static void parseText(string fileName, LineParser parser)
	{
		TextAsset textAsset = Resources.Load(fileName, typeof(TextAsset)) as TextAsset;
		if (textAsset == null)
		{
			Debug.LogError("data file not found: " + fileName);
			return;
		}

		string[] lines = textAsset.text.Split('\n');
		for (int i = 0; i < lines.Length; i++)
		{
			string line = lines[i].Trim();
			if (line.StartsWith("//"))
				continue;
			parser(line);
		}
	}

	private static void clearSpawnLists()
	{
		spawnStartTimeList.Clear();
		spawnTypeList.Clear();
		spawnProbabilityList.Clear();
		spawnAmountsList.Clear();
		spawnCreateTimeList.Clear();
	}

	private static void deserializeEndlessGunner(string line)
	{
		if (line.Length <= 1)
			return;

		if (line.Contains(STAGE_NAME))
		{
			endlessGunnerAmountsAddPerStage = parseFloat(line.Substring(line.IndexOf(STAGE_NAME) + STAGE_NAME.Length));
		}
		else if (line.Contains(WAVE_NAME))
		{
			if (waveStartTimeList.Count != 0)
			{
				onEndWave();
			}
			waveStartTimeList.Add(parseFloat(line.Substring(line.IndexOf(WAVE_NAME) + WAVE_NAME.Length)));
		}
		else
		{
			// start time#L1|L2|L3#{sub type weights}#amounts#time to create them all
			string[] args = line.Split('#');
			spawnStartTimeList.Add(parseFloat(args[0]));
			spawnTypeList.Add(int.Parse(args[1].Trim().Substring(1)) - 1);
			spawnProbabilityList.Add(new List<float>(parseFloatArray(args[2])));
			spawnAmountsList.Add(int.Parse(args[3].Trim()));
			spawnCreateTimeList.Add(parseFloat(args[4]));
		}
	}

	private static void deserializeEndlessHighway(string line)
	{
		if (line.Length > 1)
		{
			endlessHighwayLines.Add(line);
		}
	}

	private static void onEndWave()
	{
		ZombieWaveData waveData = new ZombieWaveData(spawnStartTimeList.ToArray(), spawnTypeList.ToArray(),
			spawnProbabilityList.ToArray(), spawnAmountsList.ToArray(), spawnCreateTimeList.ToArray());
		waveDataList.Add(waveData);
		clearSpawnLists();
	}

	private static string[] splitArray(string text)
	{
		return text.Split(new char[] { '{', '}', ',', ' ', '\t', '\r' }, System.StringSplitOptions.RemoveEmptyEntries);
	}
}
