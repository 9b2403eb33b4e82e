using UnityEngine;

/// <summary>
/// Screen size against the 1280x720 layout the game is drawn for.
/// </summary>
public class MyScreen
{
	public const float DESIGN_WIDTH = 1280f;
	public const float DESIGN_HEIGHT = 720f;

	public static Vector2 screenScale;
	public static float inverseWidth;
	public static float inverseHeight;

	static MyScreen()
	{
		init();
	}

	public static void init()
	{
		screenScale = new Vector2(Screen.width / DESIGN_WIDTH, Screen.height / DESIGN_HEIGHT);
		inverseWidth = 1f / Screen.width;
		inverseHeight = 1f / Screen.height;
	}
}
