// Stand-in for the Unity engine (UnityEngine): GUITexture, GUIText, TextMesh, Font, the immediate-mode GUI (OnGUI each frame; GUI.Button answers a mouse click, draws nothing).
using System;

namespace UnityEngine
{
	public sealed class Font : Object
	{
		public Font() { }
	}

	public class GUIElement : Behaviour
	{
	}

	public sealed class GUITexture : GUIElement
	{
		public Rect pixelInset;
	}

	public sealed class GUIText : GUIElement
	{
		public string text = "";
	}

	public sealed class TextMesh : Component
	{
		public string text = "";
	}

	public static class GUI
	{
		public static bool enabled = true;

		public static bool Button(Rect position, string text) { return Clicked(position); }

		// A click: the mouse button went up this frame, pressed and released inside the rect (GUI space: y from the top).
		static bool Clicked(Rect position)
		{
			if (!enabled || !Input.GetMouseButtonUp(0)) return false;
			return position.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y))
				&& position.Contains(new Vector2(Input.s_MouseDownPosition.x, Screen.height - Input.s_MouseDownPosition.y));
		}
	}
}
