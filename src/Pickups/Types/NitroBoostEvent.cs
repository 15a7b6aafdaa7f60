/*
 * Event that carries a nitro boost's duration in seconds to its listeners.
 */
using UnityEngine;

using Assets.Scripts.Application.Event;

namespace Assets.Scripts.Pickups.Types
{
	public class NitroBoostEvent : GameEvent
	{
		public NitroBoostEvent(float time)
		{
			Time = time;
		}

		public float Time { get; private set; }

	}
}
