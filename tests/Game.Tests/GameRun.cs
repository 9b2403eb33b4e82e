using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text.Json;

/// <summary>
/// Runs the README's start command (the built host, GameHost.dll) with commands on its standard
/// input, the way a player types them, and returns what it printed.
/// </summary>
public static class GameRun
{
	public static string NewSave()
	{
		return Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N") + ".json");
	}

	/// <summary>A new save file holding the given keys and values (int or string), as the engine's PlayerPrefs writes it.</summary>
	public static string Save(params object[] keyValues)
	{
		var file = new Dictionary<string, object>();
		for (int i = 0; i < keyValues.Length; i += 2)
		{
			file[(string)keyValues[i]] = new Dictionary<string, object> { { "type", keyValues[i + 1] is int ? "int" : "string" }, { "value", keyValues[i + 1] } };
		}
		string save = NewSave();
		File.WriteAllText(save, JsonSerializer.Serialize(file));
		return save;
	}

	/// <summary>The keys that mark every tutorial step done, for Save.</summary>
	public static object[] TutorialsDone()
	{
		var keys = new List<object>();
		for (int i = 0; i < 45; i++)
		{
			keys.Add("tutorial_complete_" + i);
			keys.Add(1);
		}
		return keys.ToArray();
	}

	public static string Play(string save, params string[] commands)
	{
		var start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "GameHost.dll") + "\" --save \"" + save + "\" --seed 1")
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			RedirectStandardError = true,
			UseShellExecute = false,
			WorkingDirectory = AppContext.BaseDirectory,
		};
		using (var process = Process.Start(start))
		{
			var error = process.StandardError.ReadToEndAsync();
			var output = process.StandardOutput.ReadToEndAsync();
			process.StandardInput.WriteLine(string.Join("\n", commands));
			process.StandardInput.WriteLine("quit");
			process.StandardInput.Close();
			if (!process.WaitForExit(120000))
			{
				process.Kill();
			}
			return output.Result + error.Result;
		}
	}

	/// <summary>The text printed after the last occurrence of the given command's echo.</summary>
	public static string After(string transcript, string command)
	{
		int at = transcript.LastIndexOf("> " + command, StringComparison.Ordinal);
		return at < 0 ? "" : transcript.Substring(at);
	}
}
