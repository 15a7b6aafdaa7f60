using System.Linq;
using Assets.Scripts.Utilities.Updates;
using UnityEngine;

namespace Assets.Scripts.Utilities
{
	/// <summary>
	/// Tells every Updatable in the loaded scene that the game starts.
	/// </summary>
	public class GameStartAlert
	{
		private static GameStartAlert instance;

		public static GameStartAlert GetInstance()
		{
			return instance ?? (instance = new GameStartAlert());
		}

		public void UpdateAll()
		{
			foreach (var updatable in Object.FindObjectsOfType<MonoBehaviour>().OfType<Updatable>())
			{
				updatable.Update(UpdateEvent.GAME_START);
			}
		}
	}
}
