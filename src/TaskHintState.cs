/// <summary>
/// Task hint states, declared in order: none, showing, stay, hiding, hided.
/// </summary>
public enum TaskHintState
{
	NONE,
	SHOWING,
	STAY,
	HIDING,
	HIDED
}
