/*
 * Event with no data, raised when the player leaves any collision.
 */
using UnityEngine;

using Assets.Scripts.Application.Event;

namespace Assets.Scripts.Player.Grounded
{
    public class PlayerUnGrounded : GameEvent
    {
        public PlayerUnGrounded() { }
    }
}
