/// <summary>
/// Values of GameController.mainMenuOutMode, an int: which menu the main menu scene opens on when
/// it is loaded again. Any other value (2, set by the game mode screen) opens the game mode screen.
/// </summary>
public class MenuModel
{
	public const int MAIN_MENU = 0;
	public const int CHAPTER = 1;
}
