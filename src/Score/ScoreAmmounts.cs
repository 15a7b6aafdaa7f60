using System;
using UnityEngine;

namespace Assets.Scripts.Score {
    /// <summary>
    ///     This script holds instances to all the scorable amounts used throughout the game. This represents one area that all scores can be entered.
    /// </summary>
    public class ScoreAmmounts : MonoBehaviour {
        /// <summary>
        ///     This is a static instance of the ScoreAmmounts class, so that it can be referenced elsewhere with the score amounts.
        /// </summary>
        public static ScoreAmmounts instance;

        /// <summary>
        /// These entries are shared instances; boosters are matched by reference, so each must be
        /// its own object.
        /// </summary>
        public ScoreEntry jumpLanded;
        public ScoreEntry jumpLandedMultiplier;
        public ScoreEntry perfectLanding;
        public ScoreEntry perfectLandingBooster;
        public ScoreEntry jumpOver;
        public ScoreEntry waterPlatform;
        public ScoreEntry picturePlatform;
        public ScoreEntry nitroBoostBooster;
        public ScoreEntry jumpBoostPickup;

        /// <summary>
        /// The instance is set in Start, so anything reading it from an earlier Start can find it
        /// null.
        /// </summary>
        void Start() {
            instance = this;
        }
    }

    /// <summary>
    ///     This is a score entry. They are used to define scores and boosts in the <see cref="ScoreAmmounts"/> script. They can then be used as a score ammount whgenever a score needs to be added, a multiplier incremented etc.
    /// </summary>
    [Serializable]
    public class ScoreEntry {
        /// <summary>
        /// The score ammount associated with this entry. This value can be negative to decrement the score when something is incrememtned.
        /// </summary>
        public int ammount;

        /// <summary>
        /// This is the message to display when this score is added to the game.
        /// </summary>
        public string message;

        /// <summary>
        /// This is the audioclip to play when this score is added to the game.
        /// </summary>
        public AudioClip soundEffect;

        /// <summary>
        /// This determines whether or not the score display should popup with <see cref="message"/> when the entry is added. (This is not used at the moment)
        /// </summary>
        public bool popup;

    }
}
