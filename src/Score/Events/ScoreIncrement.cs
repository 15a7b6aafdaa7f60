using Assets.Scripts.Application.Event;

namespace Assets.Scripts.Score.Events {
    /// <summary>
    ///     This event is sent when a <see cref="ScoreEntry"/> occurs that should be added to the total score.
    /// </summary>
    public class ScoreIncrement : GameEvent {
        /// <summary>
        /// This is the <see cref="ScoreEntry"/> to record.
        /// </summary>
        public ScoreEntry Entry { get; private set; }

        /// <summary>
        /// This is the single constructor for <see cref="ScoreIncrement"/>.
        /// </summary>
        /// <param name="entry">The score entry to record.</param>
        public ScoreIncrement(ScoreEntry entry) {
            // Its amount is scaled by the current multiplier and booster when applied.
            Entry = entry;
        }

    }
}
