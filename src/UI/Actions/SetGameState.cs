/*
 * Button action that pauses or resumes the game, depending on the state chosen in its selector
 * field.
 */
using System;
using Assets.Scripts.SelectorSystem;
using Assets.Scripts.Utilities;

namespace Assets.Scripts.UI.Actions {
    public class SetGameState : ButtonAction {
        [Selector]
        public GameState state;

        /// <summary>
        /// This field is marked for the PAUSE selection only, and it ends that selectable group.
        /// </summary>
        [ShowOnSelection((int)GameState.PAUSE), EndOfGroup]
        public float pauseTimeScale = 1e-10f;

        public override void Preform() {
            switch (state) {
                case GameState.PAUSE:
                    Pause.PauseGame(pauseTimeScale);
                    break;
                case GameState.RESUME:
                    Pause.ResumeGame();
                    break;
                default:
                    // Any state other than PAUSE or RESUME throws when the action runs.
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
