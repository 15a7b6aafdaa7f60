using Assets.Scripts.Application.Event;

namespace Assets.Scripts.Score.Events {
    /// <summary>
    ///     A <see cref="ScoreEntry"/> that increments the multiplicative score booster.
    /// </summary>
    public class ScoreBoosterIncrement : GameEvent {
        /// <summary>
        /// This is the <see cref="ScoreEntry"/> used to calculate the booster.
        /// </summary>
        public ScoreEntry Entry { get; private set; }

        /// <summary>
        /// This is the single constructor for <see cref="ScoreBoosterIncrement"/>
        /// </summary>
        /// <param name="entry">The score entry for the boost.</param>
        public ScoreBoosterIncrement(ScoreEntry entry) {
            // The entry's amount is added to the booster, and the entry is kept so it can be
            // removed later.
            Entry = entry;
        }
    }
}
