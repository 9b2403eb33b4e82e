// Stand-in for the Unity engine (UnityEngine): Input (host-set keys, mouse, touches, acceleration, axes), Touch, KeyCode.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		internal static readonly List<KeyCode> s_PendingPresses = new List<KeyCode>();
		internal static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> pressedLastFrame = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> heldLastFrame = new HashSet<KeyCode>();
		internal static Vector3 s_MousePosition;
		internal static bool s_MouseWanted;
		internal static Vector3 s_MouseDownPosition;
		static bool mouseHeld, mouseDown, mouseUp;
		internal static List<Touch> s_Touches = new List<Touch>();
		internal static bool s_TouchesFresh;
		static Touch[] frameTouches = new Touch[0];
		internal static Vector3 s_Acceleration = new Vector3(0f, 0f, -1f);
		internal static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();

		internal static void BeginFrame()
		{
			down.Clear();
			up.Clear();
			foreach (KeyCode k in pressedLastFrame) if (!s_Held.Contains(k)) up.Add(k);
			foreach (KeyCode k in heldLastFrame) if (!s_Held.Contains(k)) up.Add(k);
			foreach (KeyCode k in s_Held) if (!heldLastFrame.Contains(k)) down.Add(k);
			heldLastFrame.Clear();
			heldLastFrame.UnionWith(s_Held);
			pressedLastFrame.Clear();
			foreach (KeyCode k in s_PendingPresses)
			{
				down.Add(k);
				up.Remove(k);
				pressedLastFrame.Add(k);
			}
			s_PendingPresses.Clear();

			mouseDown = s_MouseWanted && !mouseHeld;
			mouseUp = !s_MouseWanted && mouseHeld;
			mouseHeld = s_MouseWanted;
			if (mouseDown) s_MouseDownPosition = s_MousePosition;

			if (!s_TouchesFresh)
			{
				List<Touch> next = new List<Touch>();
				foreach (Touch t in s_Touches)
				{
					if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) continue;
					Touch s = t;
					s.phase = TouchPhase.Stationary;
					s.deltaPosition = Vector2.zero;
					next.Add(s);
				}
				s_Touches = next;
			}
			s_TouchesFresh = false;
			frameTouches = s_Touches.ToArray();
		}

		internal static void ResetAll()
		{
			s_PendingPresses.Clear();
			s_Held.Clear();
			down.Clear();
			up.Clear();
			pressedLastFrame.Clear();
			heldLastFrame.Clear();
			s_MousePosition = s_MouseDownPosition = Vector3.zero;
			s_MouseWanted = mouseHeld = mouseDown = mouseUp = false;
			s_Touches = new List<Touch>();
			s_TouchesFresh = false;
			frameTouches = new Touch[0];
			s_Acceleration = new Vector3(0f, 0f, -1f);
			s_Axes.Clear();
		}

		/// <summary>
		/// Only Mouse0 follows the mouse here, so Mouse1 to Mouse6 are true only when the host
		/// holds them as keys, unlike Unity, where they follow the matching mouse buttons.
		/// </summary>
		public static bool GetKey(KeyCode key) { return s_Held.Contains(key) || pressedLastFrame.Contains(key) || (key == KeyCode.Mouse0 && mouseHeld); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key) || (key == KeyCode.Mouse0 && mouseDown); }

		/// <summary>
		/// Any button other than 0 is always false in this stub, unlike Unity, which also reports
		/// the right and middle buttons.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
		public static Vector3 mousePosition { get { return s_MousePosition; } }

		/// <summary>
		/// An axis name the host never set gives 0 here, unlike Unity, which throws an
		/// ArgumentException for an axis that is not set up.
		/// </summary>
		public static float GetAxis(string axisName) { float v; return s_Axes.TryGetValue(axisName, out v) ? v : 0f; }

		public static int touchCount { get { return frameTouches.Length; } }
		public static Touch GetTouch(int index) { return frameTouches[index]; }

		public static Vector3 acceleration { get { return s_Acceleration; } }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
		Exclaim = 33, DoubleQuote = 34, Hash = 35, Dollar = 36, Ampersand = 38, Quote = 39, LeftParen = 40, RightParen = 41,
		Asterisk = 42, Plus = 43, Comma = 44, Minus = 45, Period = 46, Slash = 47,
		Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
		Colon = 58, Semicolon = 59, Less = 60, Equals = 61, Greater = 62, Question = 63, At = 64,
		LeftBracket = 91, Backslash = 92, RightBracket = 93, Caret = 94, Underscore = 95, BackQuote = 96,
		A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
		N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
		Delete = 127,
		Keypad0 = 256, Keypad1 = 257, Keypad2 = 258, Keypad3 = 259, Keypad4 = 260, Keypad5 = 261, Keypad6 = 262, Keypad7 = 263,
		Keypad8 = 264, Keypad9 = 265, KeypadPeriod = 266, KeypadDivide = 267, KeypadMultiply = 268, KeypadMinus = 269,
		KeypadPlus = 270, KeypadEnter = 271, KeypadEquals = 272,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Insert = 277, Home = 278, End = 279, PageUp = 280, PageDown = 281,
		F1 = 282, F2 = 283, F3 = 284, F4 = 285, F5 = 286, F6 = 287, F7 = 288, F8 = 289, F9 = 290, F10 = 291, F11 = 292, F12 = 293,
		F13 = 294, F14 = 295, F15 = 296,
		Numlock = 300, CapsLock = 301, ScrollLock = 302, RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306,
		RightAlt = 307, LeftAlt = 308, RightApple = 309, RightCommand = 309, LeftApple = 310, LeftCommand = 310, LeftWindows = 311,
		RightWindows = 312, AltGr = 313, Help = 315, Print = 316, SysReq = 317, Break = 318, Menu = 319,
		Mouse0 = 323, Mouse1 = 324, Mouse2 = 325, Mouse3 = 326, Mouse4 = 327, Mouse5 = 328, Mouse6 = 329,
		JoystickButton0 = 330, JoystickButton1 = 331, JoystickButton2 = 332, JoystickButton3 = 333
	}
}
