using Assets.Scripts.Application.Event;

namespace Assets.Scripts.Score.Events {
    /// <summary>
    ///     Triggered when a booster ends. A <see cref="ScoreEntry"/> is required to end the specified booster.
    /// </summary>
    public class ScoreBoosterEnd : GameEvent {
        /// <summary>
        /// The <see cref="ScoreEntry"/> that was used to create the boost and denotes what needs to be removed.
        /// </summary>
        public ScoreEntry Entry { get; private set; }

        /// <summary>
        /// This is the single constructor for <see cref="ScoreBoosterEnd"/>
        /// </summary>
        /// <param name="entry">The <see cref="ScoreEntry"/> used to create the boost.</param>
        public ScoreBoosterEnd(ScoreEntry entry) {
            // Removal matches this exact instance, not an equal value.
            Entry = entry;
        }
	}
}
