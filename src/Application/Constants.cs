namespace basic
{
	/// <summary>
	/// Values shared between the menu and the game.
	/// </summary>
	public static class Constants
	{
		public static int currentScore;
		public static int highScore;
		public static bool showAd;
		public static string adLink;
	}
}
