/*
 * Gives a score increment whenever the player lands on this platform. The ScoreEntry is read by
 * reflection from the ScoreAmmounts field named variableName.
 */
using System;
using System.Reflection;
using UnityEngine;

using Assets.Scripts.Application.Event;
using Assets.Scripts.Player.Grounded;
using Assets.Scripts.Score.Events;
using Assets.Scripts.Score;

namespace Assets.Scripts.Platforms
{
	public class PlatformScoreIncrement : MonoBehaviour, EventListener<PlayerGroundedOnMe>
	{
		public string variableName;

		private FieldInfo field;

		void Start()
		{
			EventManager.RegisterListener(this, gameObject);

			field = typeof(ScoreAmmounts).GetField(variableName);
		}

		public void HandleEvent(PlayerGroundedOnMe evt)
		{
			var score = field.GetValue(ScoreAmmounts.instance) as ScoreEntry;
			// Thrown when the named field holds null or something other than a ScoreEntry.
			if (score == null)
				throw new System.NullReferenceException("Unable to find score variable with the name '" + variableName + "'");

			EventManager.Trigger(new ScoreIncrement(score));
		}
	}
}
