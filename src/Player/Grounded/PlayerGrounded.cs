/*
 * Event fired for every qualifying landing, carrying the collision between the player and the
 * ground.
 */
using UnityEngine;

using Assets.Scripts.Application.Event;

namespace Assets.Scripts.Player.Grounded
{
    public class PlayerGrounded : GameEvent
    {
        public PlayerGrounded(Collision2D collision)
        {
            Collision = collision;
        }

        public Collision2D Collision { get; private set; }
    }
}
