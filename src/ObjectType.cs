/// <summary>
/// What FactoryController creates and recycles. ZOMBIE names the common (level 1) zombie.
/// </summary>
public enum ObjectType
{
	ZOMBIE_L1,
	ZOMBIE_L2,
	ZOMBIE_L3,
	ROCKET,
	PARTICLE_EXPLOSION,
	PARTICLE_BLOOD_DECAL,
	HEALTH_PROGRESS,
	UI_BONUS_HINT,
	HAND_GRENADE,
	LANDMINE,
	ZOMBIE = ZOMBIE_L1
}
