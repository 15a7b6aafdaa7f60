using UnityEngine;

namespace Assets.Scripts.UI
{
    /// <summary>
    /// Each ButtonAction needs to determine what <see cref="ButtonEvent"/> to monitor for. Certain actions require a receiver.
    /// </summary>
    [RequireComponent(typeof(Framework.Button))]
    public abstract class ButtonAction : MonoBehaviour
    {
        /// <summary>
        /// Only actions whose event matches the one the button raises are run.
        /// </summary>
        public ButtonEvent bEvent;
        /// <summary>
        /// Called by the owning button for each matching event, and only while the application is
        /// playing.
        /// </summary>
        public abstract void Preform();
    }
}
