/*
 * Empty event type that Respawn triggers when the player dies.
 */
using Assets.Scripts.Application.Event;

namespace Assets.Scripts.Player {
	public class PlayerDied : GameEvent
	{
	}
}
