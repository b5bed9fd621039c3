/// <summary>
/// The nine points of the screen grid that ScreenPlacementExtension places objects at.
/// </summary>
public enum ScreenPosition {

	UpperLeft,
	UpperMiddle,
	UpperRight,
	Left,
	Middle,
	Right,
	LowerLeft,
	LowerMiddle,
	LowerRight
}
