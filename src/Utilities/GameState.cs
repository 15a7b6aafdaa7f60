namespace Assets.Scripts.Utilities
{
	/// <summary>
	/// Set by the Pause button (PAUSE) and by the Resume and Menu buttons (RESUME).
	/// </summary>
	public enum GameState
	{
		PAUSE,
		RESUME
	}
}
