using System.Collections;
using Assets.Scripts.Attributes;
using UnityEngine;

namespace Assets.Scripts.UI.Actions {
    /// <summary>
    /// A notification label shown for a set time when the action is performed.
    /// </summary>
    [MonoDoc ("Displays a message to the user as a notification.")]
    public class DisplayMessage : ButtonAction {
        /// <summary>
        ///     The time step to check wether the message should continue to be displayed.
        /// </summary>
        private const float TIME_STEP = 0.1f;

        /// <summary>
        ///     The message to notify.
        /// </summary>
        public string message;

        /// <summary>
        ///     The time to keep the message on screen
        /// </summary>
        public float displayTime;

        /// <summary>
        ///     The rect for the notification to display within.
        /// </summary>
        public Rect rect;

        /// <summary>
        ///     The GUI skin for the notification.
        /// </summary>
        public GUISkin skin;

        /// <summary>
        ///     A value denoting whether or not the label is being displayed.
        /// </summary>
        private bool displaying;

        /// <summary>
        ///     The timer for how long the notification has been displayed for.
        /// </summary>
        private float timer;

        // This function allows the message to appear on screen and triggers the check for when to remove it
        public override void Preform() {
            // The display flag is set before the coroutine starts, so the label draws in the very
            // next OnGUI.
            displaying = true;
            // The timer is reset, and an earlier coroutine still running is stopped so that only
            // one advances it.
            this.timer = 0;
            StopAllCoroutines();
            StartCoroutine(Display());
        }

        // Implementation of OnGUI to display label.
        public void OnGUI() {
            if (displaying) {
                // The skin must be assigned, or drawing throws.
                GUI.Label(rect, message, skin.label);
            }
        }

        // Method to remove message created using wait timer
        public IEnumerator Display() {
            // Counts in fixed steps, so the time shown can run up to one step longer than
            // displayTime.
            while (true) {
                // Scaled time is used, so the message stays up while the game is paused.
                yield return new WaitForSeconds(TIME_STEP);
                timer += TIME_STEP;
                // With displayTime 1 the label is cleared after 11 steps, about 1.1 seconds.
                if (timer > displayTime) {
                    displaying = false;
                    break;
                }
            }
        }
    }
}
