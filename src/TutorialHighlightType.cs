/// <summary>
/// The finger arrows follow from value 3 in up, down, left, right order, as TutorialController
/// indexes its finger list with value - FINGER_UP.
/// </summary>
public enum TutorialHighlightType
{
	NULL = 0,
	PRESS_BUTTON = 1,
	DOUBLE_TAP = 2,
	FINGER_UP = 3,
	FINGER_DOWN = 4,
	FINGER_RIGHT = 6
}
