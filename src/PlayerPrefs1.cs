using UnityEngine;

/// <summary>
/// The game's access to PlayerPrefs; Flush writes the keys set so far to disk.
/// </summary>
public class PlayerPrefs1
{
	public static int GetInt(string key, int defaultValue)
	{
		return PlayerPrefs.GetInt(key, defaultValue);
	}

	public static void SetInt(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
	}

	public static string GetString(string key)
	{
		return PlayerPrefs.GetString(key);
	}

	public static void SetString(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
	}

	public static void Flush()
	{
		PlayerPrefs.Save();
	}
}
