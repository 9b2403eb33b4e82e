using UnityEngine;

/// <summary>
/// Builds one of the host's scenes inside the test process, for tests that call the game's own
/// handlers directly. The game's static data lives on between tests here, so such a test sets the
/// values it relies on itself.
/// </summary>
public static class Fresh
{
	public static void Scene(int index, string save)
	{
		Host.Reset();
		Host.PlayerPrefsPath = save;
		Scenes.Names();
		Host.SceneBuilder = Scenes.Build;
		Host.LoadFirstScene(index);
		Host.RunFrame();
	}
}
