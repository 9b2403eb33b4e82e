/// <summary>
/// What killed a zombie. TaskSystem counts die type n toward task 2 + n, so the order follows its
/// task list: machine gun, rocket, flame, laser, electricity, shock wave, grenade, mine.
/// </summary>
public enum ZombieDieType
{
	NULL,
	GUN,
	ROCKET,
	FLAME,
	LASER,
	ELECTRIC,
	SHOCK_WAVE,
	HAND_GRENADE,
	LANDMINE
}
