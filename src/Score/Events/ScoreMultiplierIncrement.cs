using Assets.Scripts.Application.Event;

namespace Assets.Scripts.Score.Events {
    /// <summary>
    ///     This event is sent to increment the score multiplier. That is, add to an internal variable which makes future scores more valuable.
    /// </summary>
    public class ScoreMultiplierIncrement : GameEvent {
        /// <summary>
        /// This is the <see cref="ScoreEntry"/> that will produce the multiplicative ammount by which to increment the score multiplier.
        /// </summary>
        public ScoreEntry Entry { get; private set; }

        /// <summary>
        /// This is the single constructor for <see cref="ScoreMultiplierIncrement"/>
        /// </summary>
        /// <param name="entry">The score entry for the increment.</param>
        public ScoreMultiplierIncrement(ScoreEntry entry) {
            // The amount is added to the multiplier, not multiplied into it, so amount 1 takes a
            // multiplier of 2 to 3.
            Entry = entry;
        }
    }
}
