using System;
using System.Diagnostics;
using System.IO;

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
