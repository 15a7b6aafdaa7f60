using UnityEngine;

namespace Assets.Scripts.UI.Actions {
    /// <summary>
    /// An implementation of <see cref="ButtonAction"/> that enables a scene change when the button is pressed.
    /// </summary>
	public class ChangeScene : ButtonAction
	{
        /// <summary>
        /// The scene index of the scene to load.
        /// </summary>
		public int sceneIndex;

		/// <summary>
		/// The index must exist in the build settings.
		/// </summary>
		public override void Preform() {
			// The scene index is loaded at once.
			UnityEngine.Application.LoadLevel(this.sceneIndex);
		}
	}
}
