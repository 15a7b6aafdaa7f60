/*
 * Each frame, moves this object toward a target's position, easing each axis separately at its own
 * speed.
 */
using Assets.Scripts.Attributes;
using UnityEngine;

namespace Assets.Scripts.Utilities {
    [MonoDoc("Make this GameObject lerp to another's position")]
    public class FollowTransform : MonoBehaviour {
        public Transform target;
        public Vector3 speeds;

        void Update() {
            Vector3 startPos = transform.position;
            Vector3 targetPos = target.position;

            float x = Lerp(startPos.x, targetPos.x, speeds.x);
            float y = Lerp(startPos.y, targetPos.y, speeds.y);
            float z = Lerp(startPos.z, targetPos.z, speeds.z);

            transform.position = new Vector3 (x, y, z);
        }

        private float Lerp (float from, float to, float speed) {
            // Speeds below 0.01 freeze that axis. Otherwise each frame closes speed×deltaTime of
            // the gap, e.g. speed 5 at 0.02 s closes 10%.
            if (speed < .01) {
                return from;
            }

            return Mathf.Lerp (from, to, speed * Time.deltaTime);
        }
    }
}
