/// <summary>
/// Index into TaskSystem's 14 task slots, in the order of its task name lists. Slots 2 to 10 are
/// the kill counts reached as 2 + ZombieDieType.
/// </summary>
public enum TaskType
{
	NO_ZOMBIE_SELF_EXPLODE = 0,
	HIT_RATE_GREATER = 1,
	NO_USE_GREAT_WEAPON = 11,
	NO_USE_HEALT_BAG = 12,
	NO_USE_ITEM = 13
}
