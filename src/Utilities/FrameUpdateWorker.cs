using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Attributes;
using Assets.Scripts.Utilities.Updates;
using UnityEngine;

namespace Assets.Scripts.Utilities {
    
    /**
	 * An instance of this MonoBehaviour is created by
	 * FrameUpdateStarter. It's sole purpose is to call
     * Update on said Updatables when Unity triggers Update(),
     * and nothing else.
     */
    [MonoDoc("Used only by FrameUpdateStarter. Updates Updateable objects every frame.")]
    public class FrameUpdateWorker : MonoBehaviour {

        private string gameObjectName;
        private List<Updatable> updates;

        /// <summary>
        /// Must be called before AddUpdatable or RemoveUpdatabe, since it creates the list.
        /// </summary>
        public void Constructor(string desiredName) {
            gameObjectName = desiredName;
            updates = new List<Updatable>();

            UpdateName();
        }

        public void AddUpdatable(Updatable u) {
            updates.Add (u);
            UpdateName();
        }

        public void RemoveUpdatabe (Updatable u) {
            updates.Remove(u);
            UpdateName();
        }

        void Update() {
			// Iterates over a copy so Updatables can add or remove themselves during their own
			// update.
			foreach (Updatable u in updates.ToList()) {
				u.Update(UpdateEvent.FRAME_UPDATE);
			}
        }

        /// <summary>
        /// Shows the live count in the object's name for inspection in the hierarchy.
        /// </summary>
        void UpdateName () {
            gameObject.name = gameObjectName + " (" + updates.Count + " objects)";
        }
    }
}
