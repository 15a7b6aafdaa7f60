using Assets.Scripts.Application.Event;
using UnityEngine;

namespace Assets.Scripts.Utilities
{
	/// <summary>
	/// Pauses and resumes the game through the time scale.
	/// </summary>
	public static class Pause
	{
		public static void PauseGame(float timeScale)
		{
			Time.timeScale = timeScale;
			EventManager.Trigger(new GamePaused());
		}

		public static void ResumeGame()
		{
			Time.timeScale = 1;
			EventManager.Trigger(new GameResumed());
		}
	}
}
