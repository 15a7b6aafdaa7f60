using Assets.Scripts.Application.Event;

namespace Assets.Scripts.Score.Events {
    /// <summary>
    ///     An event that is registered when a new score is created. This event is 'wrapper' for an int ammount to make the handler less reliant on casting types.
    /// </summary>
    public class NewScoreSet : GameEvent {
        /// <summary>
        /// This value denotes the new score that has been set
        /// </summary>
        public int NewScore { get; private set; }

        /// <summary>
        /// This is the only constructor for the <see cref="NewScoreSet"/>
        /// </summary>
        /// <param name="newScore">The new score to use.</param>
        public NewScoreSet(int newScore) {
            // The total after multiplier and booster are applied.
            NewScore = newScore;
        }

	}
}
