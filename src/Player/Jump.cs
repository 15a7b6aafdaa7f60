using Assets.Scripts.Application.Event;
using Assets.Scripts.Player.Grounded;
using UnityEngine;

namespace Assets.Scripts.Player {
    /// <summary>
    ///     This script should be attached to the main Player sprite. 
    ///     It is used to control the players jump.
    /// </summary>
    public class Jump : MonoBehaviour, EventListener<PlayerGrounded>, EventListener<PlayerUnGrounded>
	{
        /// <summary>
        ///     This AnimationCurve is used to control the player's velocity through the jump.
        /// </summary>
		public AnimationCurve velocityCurve;

        /// <summary>
        ///     This audio clip is played when the player jumps.
        /// </summary>
		public AudioClip clip;

        /// <summary>
        ///     This is the 'jump' button, where input is retained for the player.
        /// </summary>
		public string jumpButton = "Jump";

        /// <summary>
        ///     This is a multiplier of the jump velocity. The velocity curve is simply multiplied by this value.
        /// </summary>
		public float multiplier = 1.0f;

        /// <summary>
        ///     This value represents whether or not the player is able to jump. This is associated with the player being infront of the booster canvas while it is active, once complete and the player is grounded, the player will be able to jump again.
        /// </summary>
        private bool ready = true;

        /// <summary>
        ///     This is the limit that the player will not jump over during extra control.
        /// </summary>
        public float extraControlSpeedLimit;

        /// <summary>
        ///     This is the ammount of time that the player has been jumping for.
        /// </summary>
        private float jumpTime;

        /// <summary>
        ///     This value represents wether or not the player is currently jumping.
        /// </summary>
		private bool jumping = false;

        /// <summary>
        ///     This is the maximum time that the player can jump. That is, the maximum time on the velocity curve.
        /// </summary>
		private float maxTime;

        /// <summary>
        ///     Extra control causes the Jump script to not ignore continuous input, causing the player to fly if they want. This is set from booster canvas',
        /// </summary>
        private bool extraControl;

        /// <summary>
        ///     Related to extra control, this again causes the jump script to respect input and subsequently fly, but until the player hits the ground. This is usually used with a timer too.
        /// </summary>
        private bool extraControlUntilLanding;

        /// <summary>
        ///     This function is called before any of the updates, is sets the maxTime and registers the Jump script as a listener for the PlayerGrounded and PlayerUnGrounded events.
        /// </summary>
		private void Start() {
			// The curve's last key marks the end of the jump; a curve with no keys would make this
			// index throw.
			maxTime = velocityCurve[velocityCurve.length - 1].time;
			EventManager.RegisterListener<PlayerGrounded>(this);
			EventManager.RegisterListener<PlayerUnGrounded>(this);
		}

        /// <summary>
        ///     Early in the update loop, the jump script is checked for input and the appropriate actions are taken.
        /// </summary>
		private void FixedUpdate() {
            // Look for input
			if ( Input.GetButton(jumpButton) ) {
                // If the player is ready to jump (i.e. on the floor).
                if ( ready ) {
                    // Set jump time.
					jumpTime = 0;

                    // Set jumping to true to start jumping.
					jumping = true;

                    // Play the jump clip.
					AudioSource.PlayClipAtPoint(clip, Vector3.zero);
                }
                // Else, the player is not on the floor, check for extra control.
                else if ( extraControl ) {
                    // Check that the Y velocity is not greater than the limit.
                    if ( rigidbody2D.velocity.y <= extraControlSpeedLimit ) {
                        // Ensure that the velocity can never be above the 'limit'.
                        rigidbody2D.velocity = new Vector2(0, - (extraControlSpeedLimit + 0.1f));
                    }
                }
			}

            // Check for button up event
			if ( Input.GetButtonUp(jumpButton) ) {
                // Set jumping to false
				jumping = false;
			}
			
            // Check jumping is true.
			if ( jumping ) {
                // Get the new velocity at the time value, multiply this new velocity by the 'multiplier' and set the Y velocity.
                float newVelocity = velocityCurve.Evaluate(jumpTime);
                // Sampling before advancing means the first physics step always uses the curve's
                // value at time zero.
                jumpTime += Time.deltaTime;
                // Horizontal speed is kept so only the vertical component follows the curve,
                // scaled by the multiplier.
                rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, newVelocity * multiplier);

                // If the jump time is greater than the maximum, set jumping to false.
                if ( jumpTime > maxTime ) {
                    // Once the curve's last key is passed the jump ends even if the button is
                    // still held.
                    jumping = false;
                }
			}
		}
        #region Events

        /// <summary>
        ///     This event is preformed when the player leaves the ground (i.e. the player is now in the state of 'ungrounded')
        /// </summary>
        /// <param name="evt">PlayerGround event</param>
        public void HandleEvent(PlayerUnGrounded evt) {
            // Set the player is not ready to jump.
            ready = false;
        }

        /// <summary>
        ///     This event is preformed when the player comes back into contact with the ground (i.e. the player is now in the state of 'grounded')
        /// </summary>
        /// <param name="evt">PlayerGrounded event</param>
        public void HandleEvent(PlayerGrounded evt) {
            // Set the player is ready to jump.
            ready = true;

            // If one is in Extra Control 'until landing', then set extraControl back to false.
            if ( extraControlUntilLanding ) {
                // Landing ends extra control only when it was granted "until landing"; otherwise
                // the timer alone clears it.
                extraControl = false;
            }
        }
        #endregion
        #region Extra Control
        /// <summary>
        ///     This function begins a corotuine to set the extraControl property back to false after a period of <paramref name="time"/>.
        /// </summary>
        /// <param name="time">Time to hold the extra control grip for.</param>
        /// <param name="untilLanding">Whether or not to hold the extra control grip until the player has landed on the ground next.</param>
        public void ExtraControl(float time, bool untilLanding) {
            // An earlier grant's coroutine is stopped, so only the newest grant's timer clears the
            // flag.
            extraControl = true;
            extraControlUntilLanding = untilLanding;
            StopAllCoroutines();
            StartCoroutine(ExtraControlCoroutine(time));
        }

        /// <summary>
        ///     This routine waits for a period of time before setting the extraControl bool back to false.
        /// </summary>
        /// <param name="time">Time to wait for</param>
        /// <returns></returns>
        private System.Collections.IEnumerator ExtraControlCoroutine(float time) {
            // WaitForSeconds uses scaled time, so the countdown stops while Time.timeScale is
            // zero.
            yield return new WaitForSeconds(time);
            // This clears the flag whatever untilLanding was, so the timer also ends an "until
            // landing" grant.
            extraControl = false;
        }

        #endregion
    }
}
