/*
 * Pickup that, on collection, sets the collector's 2D velocity to a fixed vector, calls its Jump
 * component's ExtraControl with an unbounded time, and raises a score increment.
 */
using UnityEngine;

using Assets.Scripts.Application.Event;
using Assets.Scripts.Score.Events;
using Assets.Scripts.Score;
using Assets.Scripts.Player;

namespace Assets.Scripts.Pickups.Types
{
	public class JumpBoost : Pickup
	{

		public Vector2 velocity;

		protected override void Collect(GameObject target)
		{
			target.rigidbody2D.velocity = velocity;
			target.GetComponent<Jump>().ExtraControl(float.PositiveInfinity, true);

			EventManager.Trigger(new ScoreIncrement(ScoreAmmounts.instance.jumpBoostPickup));
		}
	}
}
