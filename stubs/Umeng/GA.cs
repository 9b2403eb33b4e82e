// Stand-in for the Umeng analytics SDK: GA and Analytics record each call instead of sending it.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Umeng
{
	public static class GA
	{
		public enum PaySource { Android = 9 }

		public static readonly List<string> Events = new List<string>();

		internal static void Record (params object[] parts)
		{
			string[] texts = new string[parts.Length];
			for (int i = 0; i < parts.Length; i++) texts[i] = Convert.ToString(parts[i], CultureInfo.InvariantCulture);
			string line = string.Join(" ", texts);
			lock (Events) Events.Add(line);
			Console.WriteLine("[Umeng] " + line);
		}

		public static void StartLevel (string level) { Record("StartLevel", level); }

		public static void FinishLevel (string level) { Record("FinishLevel", level); }

		public static void FailLevel (string level) { Record("FailLevel", level); }

		public static void Pay (double cash, PaySource source, double coin) { Record("Pay", cash, source, coin); }

		public static void Pay (double cash, PaySource source, string item, int amount, double price) { Record("Pay", cash, source, item, amount, price); }

		public static void Buy (string item, int amount, double price) { Record("Buy", item, amount, price); }

		public static void Use (string item, int amount, double price) { Record("Use", item, amount, price); }
	}

	public static class Analytics
	{
		public static string AppKey;
		public static string ChannelId;
		public static bool LogEnabled;

		public static void StartWithAppKeyAndChannelId (string appKey, string channelId)
		{
			AppKey = appKey;
			ChannelId = channelId;
			GA.Record("Start", appKey, channelId);
		}

		public static void SetLogEnabled (bool value)
		{
			LogEnabled = value;
			GA.Record("SetLogEnabled", value);
		}
	}
}
