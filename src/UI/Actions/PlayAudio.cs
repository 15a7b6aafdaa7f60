using UnityEngine;

namespace Assets.Scripts.UI.Actions {
    /// <summary>
    /// Implementation of <see cref="ButtonAction"/> that plays a specified audio clip
    /// </summary>

    public class PlayAudio : ButtonAction {
        /// <summary>
        /// AudioClip to play
        /// </summary>
        public AudioClip clip;

        /// <summary>
        /// The clip plays at the world origin.
        /// </summary>
        public override void Preform() {
            // A temporary source is created that plays the clip once.
            AudioSource.PlayClipAtPoint(this.clip, Vector3.zero);
        }

    }
}
