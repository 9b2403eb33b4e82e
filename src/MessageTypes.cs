/// <summary>
/// Kinds of message; NULL is its only member.
/// </summary>
public enum MessageTypes
{
	NULL
}
