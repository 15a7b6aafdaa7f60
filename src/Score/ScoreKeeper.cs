using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Assets.Scripts.Application.Event;
using Assets.Scripts.Application.Logging;
using Assets.Scripts.Score.Events;
using Assets.Scripts.Utilities.Extensions;
using UnityEngine;

namespace Assets.Scripts.Score {
	/// <summary>
	/// Score keeps the rule score += amount × multiplier × booster; the multiplier and booster both
	/// start at 1.
	/// </summary>
	public class ScoreKeeper : MonoBehaviour, 
    EventListener<ScoreIncrement>, 
    EventListener<ScoreMultiplierIncrement>, 
    EventListener<ScoreBoosterIncrement>, 
    EventListener<ScoreBoosterEnd>
	{
        /// <summary>
        ///     This is a reference to the powerup effects.
        /// </summary>
		public ParticleSystem boosterEffects;

        /// <summary>
        ///     This is a reference to the score GUIText.
        /// </summary>
		public GUIText scoreText;

        /// <summary>
        ///     This is a reference to the booster GUIText.
        /// </summary>
		public GUIText boosterText;

        /// <summary>
        ///     This is a value as to whether or not the score debug log should be shown.
        /// </summary>
        public bool debugScores = false;

        /// <summary>
        ///     This denotes the current score ammount.
        /// </summary>
		private int score;

        /// <summary>
        ///     This denotes the current multiplier ammount.
        /// </summary>
        private int multiplier = 1;

        /// <summary>
        ///     This denotes the current booster ammount.
        /// </summary>
        private int booster = 1;

        /// <summary>
        ///     This value denotes whether or not a booster is currently in place, used to 'hide' and 'show' the booster count.
        /// </summary>
        private bool playingBoosterEffect;

        /// <summary>
        /// This is the current list of boosters
        /// </summary>
        private List<ScoreEntry> currentBoosters;

        void Start() {
            EventManager.RegisterListener<ScoreIncrement>(this);
            EventManager.RegisterListener<ScoreMultiplierIncrement>(this);
            EventManager.RegisterListener<ScoreBoosterIncrement>(this);
            EventManager.RegisterListener<ScoreBoosterEnd>(this);
            // The list is created after registration, so no event may arrive between those calls
            // within this method.
            currentBoosters = new List<ScoreEntry>();

            // The local position is read as a screen fraction, e.g. 0.5 on an 800 width gives
            // pixel 400.
            Vector3 boosterEffectsPostion = boosterEffects.transform.localPosition;
            boosterEffectsPostion.x *= Screen.width;
            boosterEffectsPostion.y *= Screen.height;
            // ScreenToWorldPoint uses the z given here as the distance from the camera.
            boosterEffects.transform.position = Camera.main.ScreenToWorldPoint(boosterEffectsPostion);
	    }
        
        /// <summary>
        /// The score display follows the value each frame, and the booster count shows only while
        /// above 1.
        /// </summary>
        void Update() {
            // Set the score text.
		    scoreText.text = score.ToString(CultureInfo.CurrentCulture);

            // Record the score.
		    basic.Constants.currentScore = score;

            // Check for no boosters on.
            if ( booster <= 1 && playingBoosterEffect ) {
                // Flag for hidden booster.
                playingBoosterEffect = false;

                // Stop particle effect.
                boosterEffects.Stop();
            }

            // Boosters are on.
            if (booster > 1) {
                // Check for newly created booster.
                if ( !playingBoosterEffect ) {
                    // Flag for shown booster.
                    playingBoosterEffect = true;

                    // Play particle effect.
                    boosterEffects.Play();
                }

                // Update the booster text.
                boosterText.text = booster.ToString(CultureInfo.CurrentCulture);
            }
            else {
                // Clear booster text for no boosters.
                boosterText.text = string.Empty;
            }
        }

        #region Events
        /// <summary>
        ///     This function is called when a score is incremented. It increases the score by the amount denoted by the entry AND the current multiplier and current booster.
        /// </summary>
        /// <param name="evt">The score event with a entry.</param>
        public void HandleEvent(ScoreIncrement evt) {
            // E.g. amount 10, multiplier 2 and booster 3 adds 60; large values can overflow int
            // without a check.
            score += evt.Entry.ammount*multiplier*booster;
            // The shared score is updated at once so a death in the same frame records it.
            basic.Constants.currentScore = score;
            GenericScore(evt.Entry);

            if (debugScores) {
                Logger.Info("Score incremented: " + evt.Entry.message);
            }

            // Milestones are checked against this new total.
            EventManager.Trigger(new NewScoreSet(score));
	    }
        
        /// <summary>
        ///     This function is called when a multiplier is incremented.
        /// </summary>
        /// <param name="evt">The score event with a entry.</param>
        public void HandleEvent(ScoreMultiplierIncrement evt) {
		    // The multiplier is never reset in this class, so it lasts until the scene reloads.
		    multiplier += evt.Entry.ammount;
            GenericScore(evt.Entry);

            if (debugScores) {
                Logger.Info("Score multiplier incremented: " + evt.Entry.message);
            }
        }
        
        /// <summary>
        ///     This function is called when a booster is incremented.
        /// </summary>
        /// <param name="evt">The score event with a entry.</param>
        public void HandleEvent(ScoreBoosterIncrement evt) {
		    // A negative amount lowers the booster.
		    booster += evt.Entry.ammount;
            GenericScore(evt.Entry);

            // Duplicates are kept so the end event can subtract once per addition.
            currentBoosters.Add(evt.Entry);

            if (debugScores) {
                Logger.Info("Score booster incremented: " + evt.Entry.message);
            }
        }

        /// <summary>
        ///     This function is called when a booster needs to end.
        /// </summary>
        /// <param name="evt">The score event with a entry.</param>
        public void HandleEvent(ScoreBoosterEnd evt) {
            // Count the number of boosters with the same entry.
            var count = currentBoosters.Count(b => b == evt.Entry);
            
            // Decrement the booster for each booster.
            booster -= evt.Entry.ammount*count;

            // Every copy of the entry is removed together, so one end cancels all stacked
            // instances.
            currentBoosters.RemoveAll(b => b == evt.Entry);

            if (debugScores) {
                Logger.Info("Score booster ended: " + count);
            }
        }
        #endregion

        #region Helper methods
        /// <summary>
        ///     Behavior that needs to be invoked for any ScoreEntry type/event.
        /// </summary>
        /// <param name="entry">The score entry that was applied.</param>
		private void GenericScore(ScoreEntry entry)
		{
            // Entries with no clip stay silent.
            if ( entry.soundEffect != null ) {
                AudioSource.PlayClipAtPoint(entry.soundEffect, Vector3.zero);
            }
		}
        #endregion
	}
}
