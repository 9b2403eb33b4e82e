using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Masks blocked words in player-entered text. The word list is Resources/FilterWords.txt, one
/// word a line, read once by InitFilter.
/// </summary>
public class FilterText
{
	private static List<string> filterWords;

	public static void InitFilter()
	{
		if (filterWords != null)
		{
			return;
		}
		filterWords = new List<string>();
		TextAsset asset = Resources.Load("FilterWords", typeof(TextAsset)) as TextAsset;
		if (asset == null)
		{
			Debug.LogWarning("FilterWords not found");
			return;
		}
		foreach (string line in asset.text.Split('\n'))
		{
			string word = line.Trim();
			if (word.Length > 0)
			{
				filterWords.Add(word.ToLowerInvariant());
			}
		}
	}

	/// <summary>
	/// Each blocked word found, in any letter case, is replaced by as many '*' as it has
	/// characters.
	/// </summary>
	public static string FilterData(string text)
	{
		InitFilter();
		char[] result = text.ToCharArray();
		string lower = text.ToLowerInvariant();
		foreach (string word in filterWords)
		{
			int index = lower.IndexOf(word, System.StringComparison.Ordinal);
			while (index >= 0)
			{
				for (int i = 0; i < word.Length; i++)
				{
					result[index + i] = '*';
				}
				index = lower.IndexOf(word, index + word.Length, System.StringComparison.Ordinal);
			}
		}
		return new string(result);
	}
}
