using UnityEngine;

namespace Assets.Scripts.UI.Actions {
    /// <summary>
    /// Implementation of <see cref="ButtonAction"/> that quits the application.
    /// </summary>
    public class Exit : ButtonAction {

        /// <summary>
        /// Quitting the application closes it.
        /// </summary>
        public override void Preform() {
            // Application.Quit has no effect in the editor.
            UnityEngine.Application.Quit();
        }

    }
}
