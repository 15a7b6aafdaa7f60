namespace Assets.Scripts.Utilities.Updates
{
	/// <summary>
	/// Why an Updatable is updated.
	/// </summary>
	public enum UpdateEvent
	{
		FRAME_UPDATE,
		GAME_START
	}
}
