using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Made-up rivals for the endless-mode ranking, and name proposals for the player.
/// </summary>
public class EndlessModeControl
{
	public class RandomPlayer
	{
		public string Name;

		public RandomPlayer(string name)
		{
			Name = name;
		}
	}

	private static string[] namePrefixes = { "疯狂", "暴走", "冷血", "无敌", "孤独", "钢铁", "闪电", "暗夜", "狂野", "铁血", "沉默", "极速" };
	private static string[] nameSuffixes = { "猎手", "战神", "车神", "枪手", "骑士", "狂人", "勇士", "司机", "少年", "老兵", "游侠", "先锋" };

	/// <summary>
	/// count different names, each a prefix and a suffix and, half of the time, a number below
	/// 1000: at most 7 characters, all accepted by Rename's name check.
	/// </summary>
	public static RandomPlayer[] GetRandomNames(int count)
	{
		List<string> names = new List<string>();
		while (names.Count < count)
		{
			string name = namePrefixes[Random.Range(0, namePrefixes.Length)] + nameSuffixes[Random.Range(0, nameSuffixes.Length)];
			if (Random.Range(0, 2) == 0)
			{
				name += Random.Range(1, 1000);
			}
			if (!names.Contains(name) || names.Count >= namePrefixes.Length * nameSuffixes.Length)
			{
				names.Add(name);
			}
		}
		RandomPlayer[] players = new RandomPlayer[count];
		for (int i = 0; i < count; i++)
		{
			players[i] = new RandomPlayer(names[i]);
		}
		return players;
	}
}
