/// <summary>
/// Clip names of the zombie animations: the gunner zombie's, and the highway zombie's (H_*).
/// </summary>
public class ZombieAnimationNames
{
	/// <summary>
	/// Each name must match a clip on the zombie's Animation exactly, because ZombieAnimation plays
	/// nothing when the clip is missing.
	/// </summary>
	public const string WALK = "zombie_walk";
	public const string RUN = "zombie_run";
	public const string ATTACK = "zombie_attack";
	/// <summary>
	/// This clip's length sets how long a dead zombie stays before it is recycled, or 2 seconds
	/// when the clip is missing.
	/// </summary>
	public const string DIE = "zombie_die";
	public const string SELF_EXPLODE = "zombie_self_explode";
	public const string IDLE = "zombie_idle";
	public const string GET_BULLET = "zombie_get_bullet";

	/// <summary>
	/// ZombieAnimation plays none of these H_ clips.
	/// </summary>
	public const string H_CATCH = "h_zombie_catch";
	public const string H_CATCH_IDLE = "h_zombie_catch_idle";
	public const string H_COLLISON_CAR = "h_zombie_collision_car";
	public const string H_JUMP = "h_zombie_jump";
	public const string H_RUB_LEFT = "h_zombie_rub_left";
	public const string H_RUB_RIGHT = "h_zombie_rub_right";
	public const string H_RUB_DIE_LEFT = "h_zombie_rub_die_left";
	public const string H_RUB_DIE_RIGHT = "h_zombie_rub_die_right";
	public const string H_SHAKE = "h_zombie_shake";
	public const string H_SHOOT_DIE = "h_zombie_shoot_die";
	public const string H_STAND_IDLE = "h_zombie_stand_idle";
}
