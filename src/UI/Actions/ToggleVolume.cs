using UnityEngine;

namespace Assets.Scripts.UI.Actions {
    /// <summary>
    /// Implementation of <see cref="ButtonAction"/> that toggles the Global UnityEngine.AudioListener Volume
    /// </summary>
    public class ToggleVolume : ButtonAction {
        /// <summary>
        /// Toggles the global volume on or off.
        /// </summary>
        public override void Preform() {
            // Any volume above half counts as on, so 0.6 goes to 0 and 0.4 goes to 1.
            if ( AudioListener.volume > 0.5f ) {
                AudioListener.volume = 0f;
            }
            else {
                AudioListener.volume = 1f;
            }
        }

    }
}
