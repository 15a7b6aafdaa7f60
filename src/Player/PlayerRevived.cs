/*
 * Empty event type that Respawn triggers when the player taps to respawn.
 */
using Assets.Scripts.Application.Event;

namespace Assets.Scripts.Player {
	public class PlayerRevived : GameEvent
	{
	}
}
