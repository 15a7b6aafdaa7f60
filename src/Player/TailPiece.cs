using UnityEngine;

namespace Assets.Scripts.Player {
    /// <summary>
    /// This script should be attached to a Tail piece of the player, and causes the tail piece to follow the player
    /// </summary>
	public class TailPiece : MonoBehaviour
	{

        /// <summary>
        ///     This denotes the parent to follow
        /// </summary>
		public Transform parent;

        /// <summary>
        ///     This denotes the distance to follow behind the parent.
        /// </summary>
		public float followDistance;

        /// <summary>
        /// This is the speed to move
        /// </summary>
		public float speed;

        /// <summary>
        /// Lerp moves a fraction of the gap each frame: speed 5 at 60 fps covers about 8% of the
        /// remaining distance.
        /// </summary>
        void Update() {
            // Get the parent position.
            var position = parent.position;

            // Reduce the X pozition by the follow distance.
            position.x -= followDistance;

            // Set this objects position to be an interpolated version of its old position, and the parents position with follow distance
            transform.position = Vector3.Lerp(transform.position, position, speed*Time.deltaTime);
	    }
	}
}
