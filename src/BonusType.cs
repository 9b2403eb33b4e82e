/// <summary>
/// Order follows the bonus probability lists of the zombies and UIBonusHint.bonusTextures, which
/// are indexed by the enum's integer value.
/// </summary>
public enum BonusType
{
	MONEY,
	HEALTH_BAG,
	HAND_GRENADE,
	LAND_MINE,
	AMMO,
	SPEED_UP
}
