/*
 * On its first Start, triggers GameStartAlert to update everything registered with it. A static
 * flag, cleared on level load, stops any further instance from repeating this before the next
 * load.
 */
using Assets.Scripts.Attributes;
using Assets.Scripts.Utilities.Updates;
using UnityEngine;

namespace Assets.Scripts.Utilities {

    /**
     * A scene should have one of these. I don't really care where.
     */
    [MonoDoc("Used only by GameStartAlert. Should be one of the first scripts to execute.")]
    public class GameStartWorker : MonoBehaviour {

        private static bool started = false;

        void Start () {
            // Any later instance only logs an error.
            if (started) {
                Debug.LogError ("GameStartWorker has been instantiated multiple times");
                return;
            }

            started = true;

            GameStartAlert alert = GameStartAlert.GetInstance ();
            alert.UpdateAll ();
        }

        public void OnLevelWasLoaded () {
            started = false;
        }
    }
}
