/*
 * Pause button action that sends an analytics screen hit, then toggles the listed GameObjects.
 */
using Assets.Scripts.Attributes;
using UnityEngine;

namespace Assets.Scripts.UI.Actions {
	[MonoDoc("Activates or deactivates gameObjects")]
	public class pauseActivity : ButtonAction
	{
		public GameObject[] activate;
		public GameObject[] deactivate;

		public override void Preform() {
            Analytics.gua.sendAppScreenHit("Pause Button Pressed");
			foreach ( GameObject g in activate ) {
				g.SetActive (true);
			}
			// Deactivation runs last, so an object listed in both arrays ends up inactive.
			foreach ( GameObject g in deactivate ) {
				g.SetActive (false);
			}
		}
	}
}
