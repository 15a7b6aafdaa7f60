using Assets.Scripts.Application.Event;
using Assets.Scripts.Player.Grounded;
using Assets.Scripts.Score;
using Assets.Scripts.Score.Events;
using UnityEngine;

namespace Assets.Scripts.Player {
    /// <summary>
    /// This script will check whether or not the player has landed on a platform end and register a 'Perfect Landing' score.
    /// </summary>
	public class PerfectLandingCheck : MonoBehaviour, EventListener<PlayerGrounded>
	{
        /// <summary>
        ///     The left margin is how close to the end of the platform to count 'perfect'.
        /// </summary>
		public float leftMargin;

        /// <summary>
        ///     The perfect value is whether or not the player is perfectly on the platform.
        /// </summary>
		private bool perfect = false;

	    /// <summary>
	    /// Registration happens in Start, so landings before this object starts are not seen.
	    /// </summary>
	    void Start () {
            EventManager.RegisterListener<PlayerGrounded>(this);
	    }

	    /// <summary>
	    /// Each landing either continues or ends the perfect landing chain; the left edge assumes
	    /// the platform's pivot is centred and its width equals localScale.x.
	    /// </summary>
	    public void HandleEvent(PlayerGrounded evt) {
            // Get the object the player collided with.
            Transform other = evt.Collision.gameObject.transform;

            // Get the x position of the left side of the platform
            float left = other.position.x - (other.localScale.x / 2);
            
            // Holder boolean for 'is in left margin'.
            bool inLeftMargin = false;

            // Foreach collision.
		    foreach (ContactPoint2D collision in evt.Collision.contacts ) {
                // Check if the ditsance between the two x positions is < the 'leftmargin' (also applying distances to all positive values with abs)
                if ( Mathf.Abs(collision.point.x - left) < leftMargin ) {
                    // The player is in the left margin.
                    inLeftMargin = true;

                    // Preform the score and start the 'perfection' for the end of the jump.
                    PerfectLanding();

                    // Exit loop
                    break;
                }
            }

            // If the player is not in the left margin, always end the perfect landing score chain.
		    if ( !inLeftMargin ) {
		        // Ending is guarded by the perfect flag, so a plain landing without an active
		        // booster triggers nothing.
		        EndPerfectLanding();
		    }
		}

        /// <summary>
        ///     This function triggers a score boost if the player has just landed on the end of a platform.
        /// </summary>
        private void PerfectLanding() {
            perfect = true;
            // The score entry goes through the multiplier and booster current at this moment.
            EventManager.Trigger(new ScoreIncrement(ScoreAmmounts.instance.perfectLanding));
            // Every perfect landing adds another booster entry, and all of them are removed
            // together by one end event.
            EventManager.Trigger(new ScoreBoosterIncrement(ScoreAmmounts.instance.perfectLandingBooster));
        }

        /// <summary>
        ///     This function end the score boost at the end of a jump.
        /// </summary>
        private void EndPerfectLanding() {
            if ( !perfect ) {
                return;
            }
            perfect = false;
            // The same entry instance is passed so the keeper can match and remove the boosters it
            // added.
            EventManager.Trigger(new ScoreBoosterEnd(ScoreAmmounts.instance.perfectLandingBooster));
        }
	}
}
