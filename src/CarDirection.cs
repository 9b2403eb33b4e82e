/// <summary>
/// The four sides of the car, clockwise from the front; the view facing a side looks (int)side * 90
/// degrees round the y axis.
/// </summary>
public enum CarDirection
{
	FORWARD,
	RIGHT,
	BACK,
	LEFT,
	NULL
}
