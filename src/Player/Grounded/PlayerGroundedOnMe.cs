/*
 * Same landing data as PlayerGrounded, but sent to the landed-on object so that object's own
 * listeners can react.
 */
using UnityEngine;

using Assets.Scripts.Application.Event;

namespace Assets.Scripts.Player.Grounded
{
    public class PlayerGroundedOnMe : GameEvent
    {
        public PlayerGroundedOnMe(Collision2D collision)
        {
            Collision = collision;
        }

        public Collision2D Collision { get; private set; }
    }
}
