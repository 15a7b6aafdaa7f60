using Assets.Scripts.Attributes;
using UnityEngine;

namespace Assets.Scripts.UI.Actions {
    /// <summary>
    /// Implementation of <see cref="ButtonAction"/> that activates or deactivates specified gameObjects
    /// </summary>
	[MonoDoc("Activates or deactivates gameObjects")]
	public class GameObjectActivity : ButtonAction
	{
        /// <summary>
        /// Objects to be activated
        /// </summary>
		public GameObject[] activate;

        /// <summary>
        /// Objects to be deactivated
        /// </summary>
		public GameObject[] deactivate;

		/// <summary>
		/// Activation runs first, so an object in both lists ends up inactive.
		/// </summary>
		public override void Preform() {
			// The arrays must be assigned; an empty one does nothing.
			foreach ( GameObject g in activate ) {
				// Activate these GameObjects
				g.SetActive (true);
			}
			// Objects in this list are turned off after the activation pass.
			foreach ( GameObject g in deactivate ) {
				// Deactivate these GameObjects
				g.SetActive (false);
			}
		}
	}
}
