/*
 * Vector3 helpers: adding random jitter to a direction, copying, and per-axis multiplication.
 */
using UnityEngine;

namespace Assets.Scripts.Utilities.Extensions {
    public static class Vector3Extensions {
        
        public static Vector3 RandomizeDirection (this Vector3 from, float accuracy) {
            Vector3 direction = from.normalized;

            // An accuracy of 1 or more gives no jitter, and 0 or less gives up to ±1 per axis;
            // e.g. 0.75 allows ±0.25. The result is not renormalised.
            accuracy = Mathf.Clamp01 (accuracy * -1 + 1);
            direction.x += Random.Range (-accuracy, accuracy);
            direction.y += Random.Range (-accuracy, accuracy);
            direction.z += Random.Range (-accuracy, accuracy);
            
            return direction;
        }

        public static Vector3 Copy (this Vector3 from) {
            return new Vector3 (from.x, from.y, from.z);
        }

        public static Vector3 MultiplyAxis (this Vector3 from, Vector3 mult) {
            return new Vector3 (from.x * mult.x, from.y * mult.y, from.z * mult.z);
        }
    }
}
