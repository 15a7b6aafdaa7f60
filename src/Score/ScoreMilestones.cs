using Assets.Scripts.Application.Event;
using Assets.Scripts.Score.Events;
using Assets.Scripts.Utilities.Extensions;
using UnityEngine;

namespace Assets.Scripts.Score {
    /// <summary>
    ///     This scripts handles all the milestones in the game, executing particle effects, sounds and popups when the milestone is reached.
    /// </summary>
	[RequireComponent(typeof(ParticleSystem))]
	public class ScoreMilestones : MonoBehaviour, EventListener<NewScoreSet>
	{
        /// <summary>
        ///     All the milestones to keep tabs on.
        /// </summary>
		public Milestone[] milestones;

        /// <summary>
        ///     The score popup prefab to instantiate.
        /// </summary>
		public GameObject popupPrefab;

        /// <summary>
        ///     The sound to play when any of the milestones are met.
        /// </summary>
		public AudioClip clip;

        /// <summary>
        ///     The location on the screen to display the popup.
        /// </summary>
		public Vector2 popupPosition;

        /// <summary>
        /// One popup is reused, so a milestone reached while another is showing replaces its text.
        /// </summary>
        private ScorePopup popup;

		void Start () {
            // A single popup is created once and kept for all milestones.
            EventManager.RegisterListener<NewScoreSet>(this);
		    popup = ((GameObject)Instantiate(popupPrefab)).GetComponent<ScorePopup>();
		}

        /// <summary>
        /// Several milestones can be passed by one score jump, and each one fires.
        /// </summary>
        public void HandleEvent(NewScoreSet evt) {
            foreach (Milestone milestone in milestones) {
                // Passed marks the milestone, so it fires only once per instance of this
                // component.
                if (milestone.Passed(evt.NewScore)) {
                    Execute(milestone);
                }
            }
        }

		private void Execute(Milestone milestone) {
			// Play a sound as feedback.
			AudioSource.PlayClipAtPoint (clip, Vector3.zero);

            // Play a feedback particle FX.
            this.particleSystem.startColor = milestone.color;
			// The particle colour is set before playing so each milestone shows its own colour.
			this.particleSystem.Play ();

            // Play the milestone's own clip if one is set.
            if ( milestone.specificClip != null ) {
                // This plays together with the shared clip; it does not replace it.
                AudioSource.PlayClipAtPoint(milestone.specificClip, Vector3.zero);
            }

            // Display a popup.
            popup.Popup(milestone.message, popupPosition);
		}
	}

    /// <summary>
    ///     The milestone class, this is the 'wrapper' for details of a milestone an defines the behavior when the milestone is reached.
    /// </summary>
    [System.Serializable]
	public class Milestone
	{
        /// <summary>
        ///     The milestone score.
        /// </summary>
		public int score;

        /// <summary>
        ///     The color of the particles when the milestone is reached.
        /// </summary>
		public Color color;

        /// <summary>
        ///     The title of the milestone.
        /// </summary>
		public string message;

        /// <summary>
        ///     This is the audioclip to play when the milestone hits, if it is different from the scene milestone clip.
        /// </summary>
		public AudioClip specificClip;

        /// <summary>
        ///     This is a value stating whether or not the milestone has been passed.
        /// </summary>
        private bool passed = false;


        /// <summary>
        ///     A function to check whether or not the milestone has been passed.
        /// </summary>
        /// <param name="ammount">The current score amount</param>
        /// <returns>true if the score is passed greater than the current milestone value.</returns>
        public bool Passed(int ammount) {
            // Check if already passed.
            if ( passed ) {
                // Already passed milestones report false, so a score that stays above the mark
                // never fires twice.
                return false;
            }

            // Check if passed.
            if ( ammount >= score) {
                // Reaching the score exactly counts as passing it.
                passed = true;
                return true;
            }
            
            // Not passed.
            return false;
        }
    }
}
