namespace Assets.Scripts.UI
{
	/// <summary>
	/// A point of a rectangle that GUI objects are placed by.
	/// </summary>
	public enum Anchor
	{
		NORTH_WEST,
		NORTH,
		NORTH_EAST,
		WEST,
		CENTRE,
		EAST,
		SOUTH_WEST,
		SOUTH,
		SOUTH_EAST
	}

	/// <summary>
	/// Whether a value is a fraction of the screen or a count of pixels.
	/// </summary>
	public enum Mode
	{
		Percentage,
		Pixels
	}

	/// <summary>
	/// The pointer events that a button raises.
	/// </summary>
	public enum ButtonEvent
	{
		MOUSE_CLICK,
		MOUSE_ENTER,
		MOUSE_EXIT
	}

	/// <summary>
	/// The state that a button is drawn in.
	/// </summary>
	public enum ButtonMode
	{
		UP,
		HOVER,
		DOWN
	}
}
