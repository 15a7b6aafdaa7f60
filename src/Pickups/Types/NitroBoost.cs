/*
 * Pickup that speeds up all platforms for time seconds, tells the collecting object about the
 * boost through a NitroBoostEvent, and raises the score booster for the same span.
 */
using UnityEngine;
using System.Collections;

using Assets.Scripts.Application.Event;
using Assets.Scripts.Score.Events;
using Assets.Scripts.Score;
using Assets.Scripts.Player;
using Assets.Scripts.Platforms;
using Assets.Scripts.Utilities;

namespace Assets.Scripts.Pickups.Types
{

	public class NitroBoost : Pickup
	{

		public float time;
		public float ammountMultiplier;

		protected override void Collect(GameObject target)
		{
			GlobalPlatformSettings.instance.Boost(ammountMultiplier, time);
			EventManager.Trigger(new NitroBoostEvent(time), target);

			// Runs through CoroutineCreator because Pickup.Update destroys this object after its
			// fade, which would stop a coroutine started on this component.
			CoroutineCreator.CreateCoroutine(ScoreBoostTimer());

			target.GetComponent<Jump>().ExtraControl(time, false);
		}

		private IEnumerator ScoreBoostTimer()
		{
			EventManager.Trigger(new ScoreBoosterIncrement(ScoreAmmounts.instance.nitroBoostBooster));

			yield return new WaitForSeconds(time);

			EventManager.Trigger(new ScoreBoosterEnd(ScoreAmmounts.instance.nitroBoostBooster));
		}

	}
}
