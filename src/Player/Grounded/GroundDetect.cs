/*
 * Raises grounding and landing-score events when the player's collider meets a kinematic body no
 * more than maxHeightDifference above it. It raises an ungrounded event on any collision exit.
 */
using UnityEngine;

using Assets.Scripts.Score;
using Assets.Scripts.Score.Events;
using Assets.Scripts.Application.Event;


namespace Assets.Scripts.Player.Grounded
{
    public class GroundDetect : MonoBehaviour
    {

        public float threshold = 2f;
        public float maxHeightDifference = 0.1f;
		public string dontScoreTag = "StaticGround";

        void OnCollisionEnter2D(Collision2D collision)
        {
			var obj = collision.gameObject;

			if (obj.rigidbody2D == null)
				return; // Deactivated platforms are still targetted for collision, need to ignore them!
			if (!obj.rigidbody2D.isKinematic)
				return;

			if ((obj.transform.position.y - transform.position.y) > maxHeightDifference)
				return;

            foreach (var contact in collision.contacts)
            {
                // Contact normals are unit length, so with the default threshold of 2 the first
                // contact always passes and the two events fire once.
                if (contact.normal.y < threshold)
                {
                    EventManager.Trigger(new PlayerGrounded(collision));
					EventManager.Trigger(new PlayerGroundedOnMe(collision), obj);
					break;
                }
            }


			// The landing score and multiplier are skipped for objects tagged dontScoreTag, but
			// the grounding events above still fire.
			if (obj.tag.Equals(dontScoreTag))
				return;
					
            EventManager.Trigger(new ScoreIncrement(ScoreAmmounts.instance.jumpLanded));
			EventManager.Trigger(new ScoreMultiplierIncrement(ScoreAmmounts.instance.jumpLandedMultiplier));
        }

        void OnCollisionExit2D(Collision2D collision)
        {
            EventManager.Trigger(new PlayerUnGrounded());
        }

    }
}
