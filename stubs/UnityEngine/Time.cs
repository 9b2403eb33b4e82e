// Stand-in for the Unity engine (UnityEngine): Time, Debug, Application, Screen.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		internal static float s_Time, s_DeltaTime, s_Unscaled, s_UnscaledDelta;
		internal static int s_FrameCount;
		static float s_TimeScale = 1f;

		public static float time { get { return s_Time; } }
		public static float deltaTime { get { return s_DeltaTime; } }
		public static float unscaledDeltaTime { get { return s_UnscaledDelta; } }
		public static float realtimeSinceStartup { get { return s_Unscaled; } }
		public static int frameCount { get { return s_FrameCount; } }
		public static float fixedDeltaTime = 0.02f;
		public static float maximumDeltaTime = 0.3333333f;
		public static float timeScale
		{
			get { return s_TimeScale; }
			set { s_TimeScale = value < 0f ? 0f : value; }
		}

		internal static void Advance(float dt)
		{
			s_FrameCount++;
			s_UnscaledDelta = dt;
			s_Unscaled += dt;
			s_DeltaTime = Mathf.Min(dt, maximumDeltaTime) * s_TimeScale;
			s_Time += s_DeltaTime;
		}

		internal static void ResetAll()
		{
			s_Time = s_DeltaTime = s_Unscaled = s_UnscaledDelta = 0f;
			s_FrameCount = 0;
			s_TimeScale = 1f;
			fixedDeltaTime = 0.02f;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { if (Host.LogEnabled) Console.WriteLine(Text(message)); }
		public static void LogWarning(object message) { if (Host.LogEnabled) Console.WriteLine("Warning: " + Text(message)); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + Text(message)); }
		public static void LogException(Exception exception) { LogError(exception.ToString()); }

		static string Text(object message) { return message == null ? "Null" : message.ToString(); }
	}

	public enum RuntimePlatform
	{
		WindowsPlayer = 2, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13
	}

	public static class Application
	{
		internal static int s_LoadedLevel;
		internal static string s_LoadedLevelName = "";

		public static RuntimePlatform platform
		{
			get { return Environment.OSVersion.Platform == PlatformID.Win32NT ? RuntimePlatform.WindowsPlayer : RuntimePlatform.LinuxPlayer; }
		}
		public static bool isPlaying { get { return true; } }
		public static int loadedLevel { get { return s_LoadedLevel; } }
		public static string loadedLevelName { get { return s_LoadedLevelName; } }

		public static void LoadLevel(int index) { Host.RequestLevel(index, null); }
		public static void Quit() { Host.QuitRequested = true; }
	}

	public static class Screen
	{
		internal static int s_Width = 800, s_Height = 480;

		public static int width { get { return s_Width; } }
		public static int height { get { return s_Height; } }
	}
}
