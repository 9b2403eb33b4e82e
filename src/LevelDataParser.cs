/*
 * Builds level and wave data from a text file fed line by line through DataParser.parseText. A
 * line containing the level keyword closes the previous level and starts a new one from its
 * '#'-separated fields. A line containing the wave keyword closes the previous wave and records
 * its start time. Any other line is one spawn entry added to the current wave's static lists.
 * onEndWave packs those lists into a ZombieWaveData, onEndLevel attaches the collected waves to
 * the newest level, and parse closes the final level after the file ends.
 */
using System.Collections.Generic;

using UnityEngine;

public class LevelDataParser{
	
	private static List<float> zombieStartTimeList = new List<float>();
	
	private static List<int> zombieTypeList = new List<int>();
	
	private static List<List<float>> subZombieProbabilityList = new List<List<float>>();
	
	private static List<int> zombieAmountsList = new List<int>();
	
	private static List<float> zombieCreateTimeList = new List<float>();
	
	private static void deserialize( string line )
	{
		// Lines of zero or one character, such as blank lines, are skipped.
		if ( line.Length <= 1 )
			return ;
		
		// The level check runs first, so a line holding both keywords is read as a level.
		if ( line.Contains(levelName) )
		{
			if (levelDataList.Count != 0)
			{
				onEndLevel();
			}

			ZombieLevelData levelData = new ZombieLevelData();

			int levelStartIndex = line.IndexOf(levelName) + levelName.Length;
			string []args = line.Substring(levelStartIndex).Split(new char[]{'#'});
            levelData.levelTaskIndexList = DataParser.parseIntArray(args[0]);

			for ( int i = 0; i < levelData.levelTaskIndexList.Length; ++ i)
			{
				// Task indices in the file count from 1; this makes them 0-based, e.g. 3 becomes
				// 2.
				levelData.levelTaskIndexList[i]--;
			}

            levelData.levelTaskConditionList = DataParser.parseFloatArray(args[1]);

			levelData.canLookDirectionCount = int.Parse(args[2]);

            levelData.presetCountList = DataParser.parseIntArray(args[3]);

			levelDataList.Add(levelData);
		}
		else if ( line.Contains(waveName) )
		{
			// onEndLevel clears this list, so the first wave line of each level has no earlier
			// wave to close.
			if ( waveStartTimeList.Count != 0 )
			{
				onEndWave();
			}

			int waveStartIndex = line.IndexOf(waveName) + waveName.Length;
			float waveStartTime = DataParser.parseFloat(line.Substring(waveStartIndex));
			waveStartTimeList.Add(waveStartTime);
		}
		else 
		{
			parseWaveLine(ref line);
		}
	}
	
	private static List<ZombieLevelData> levelDataList = new List<ZombieLevelData>();
	
	private static List<ZombieWaveData> waveDataList = new List<ZombieWaveData>();

	private static List<float> waveStartTimeList = new List<float>();
	
	
	
	private static string levelName = "level";
	
	private static string waveName = "wave";

	private static void onEndLevel()
	{
		if ( levelDataList.Count == 0 )
			return ;
		
		// Closes the wave still open, then copies the collected waves and their start times into
		// the last level and clears them for the next level.
		onEndWave();
		ZombieLevelData lastLevelData = levelDataList[levelDataList.Count - 1];
		lastLevelData.waveStartTimeList = waveStartTimeList.ToArray();
		lastLevelData.waveDataList = waveDataList.ToArray();

		waveDataList.Clear();
		waveStartTimeList.Clear();
	}

	private static void onEndWave()
	{
		ZombieWaveData waveData = new ZombieWaveData();

		// The arrays are copies, so clearing the lists below leaves the stored wave intact.
		waveData.startTimeList = zombieStartTimeList.ToArray();
		waveData.zombieTypeList = zombieTypeList.ToArray();
		waveData.subZombieProbabilityList = subZombieProbabilityList.ToArray();
		waveData.amountsList = zombieAmountsList.ToArray();
		waveData.totalCreateTimeList = zombieCreateTimeList.ToArray();

		waveDataList.Add(waveData);
		zombieStartTimeList.Clear();
		zombieTypeList.Clear();
		subZombieProbabilityList.Clear();
		zombieAmountsList.Clear();
		zombieCreateTimeList.Clear();
	}

	public static ZombieLevelData[] parse( string fileName )
	{
		DataParser.parseText(fileName, deserialize);
		onEndLevel();
        return levelDataList.ToArray();
	}
	
	//参数：出生时间#类型#权重（以妖精为初始权重，以每一个小妖精类型为一项权重），个数，出生时间， 创建所有的小怪需要的时间
	private static void parseWaveLine(ref string line)
	{
		// Fields split by '#' are start time, type code, weights, amount and creation time; type
		// codes L1, L2 and L3 map to 0, 1 and 2.
		char[] separator = new char[1]{'#'};
		string[] args = line.Split(separator);

		zombieStartTimeList.Add(DataParser.parseFloat(args[0]));
		if (args[1] == "L1")
        {
			zombieTypeList.Add(0);
		} else if (args[1] == "L2")
        {
			zombieTypeList.Add(1);
		} else if (args[1] == "L3")
        {
			zombieTypeList.Add(2);
		}
		
		// Splitting on braces, commas and 'f' and dropping empty pieces turns {0.6f,0.4f} into the
		// list 0.6, 0.4.
		string[] sParams = args[2].Split(new char[]{'{', ',', '}', 'f'});
		List<float> listParams = new List<float>();
		
		for ( int i = 0; i < sParams.Length; ++ i)
		{
			if (sParams[i].Length != 0)
			{
				listParams.Add(DataParser.parseFloat(sParams[i]));
			}
		}
		subZombieProbabilityList.Add(listParams);
		
		zombieAmountsList.Add(int.Parse(args[3]));

		zombieCreateTimeList.Add(DataParser.parseFloat(args[4]));
	}
}
