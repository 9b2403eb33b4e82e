/// <summary>
/// NULL is 0 and so the default value; UP_DOWN_DOOR is 1.
/// </summary>
public enum CommonUISwitchAnimType
{
	NULL,
	UP_DOWN_DOOR
}
