using UnityEngine;

namespace Assets.Scripts.Application.Logging
{
	/// <summary>
	/// Writes a line with its severity to the Unity log.
	/// </summary>
	public static class Logger
	{
		public static void Info(string text)
		{
			Debug.Log(new Line(LogSeverity.INFO, text));
		}

		public static void Warning(string text)
		{
			Debug.LogWarning(new Line(LogSeverity.WARNING, text));
		}
	}
}
