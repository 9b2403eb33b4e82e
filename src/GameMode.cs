/// <summary>
/// The career (mission) mode goes by three names: CAREER where the chapter screen sets it and the
/// highway reads it, FAMILY in GameController, DEFENCE_G in the gunner scenes. They are one mode.
/// </summary>
public enum GameMode
{
	CAREER,
	ENDLESS_G,
	ENDLESS_H,
	ENDLESS_G_H,
	FAMILY = CAREER,
	DEFENCE_G = CAREER
}
