/*
 * Pins the chosen axes of this object's position to where it was at Start.
 */
using UnityEngine;

namespace Assets.Scripts.Utilities {
    public class LockTransformAxis : MonoBehaviour {
        public bool x, y, z;

        private Vector3 startPosition;

        void Start () {
            startPosition = transform.position;
        }

        /// <summary>
        /// Runs after all Update calls, so other scripts' movement on locked axes is undone each
        /// frame.
        /// </summary>
        void LateUpdate () {
            Vector3 position = transform.position;

            if (x) {
                position.x = startPosition.x;
            }

            if (y) {
                position.y = startPosition.y;
            }

            if (z) {
                position.z = startPosition.z;
            }

            transform.position = position;
        }
    }
}
