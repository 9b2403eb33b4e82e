/// <summary>
/// The great weapons in carport order (GameController.rocketNameList), so (int)type is the rocket
/// index of the property and level lists.
/// </summary>
public enum GreatWeaponType
{
	ROCKET,
	FLAME,
	ELECTRIC,
	LASER,
	SHOCK_WAVE
}
