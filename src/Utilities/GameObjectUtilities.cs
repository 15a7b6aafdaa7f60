/*
 * Spawns a coloured sphere as a visual marker at a world position.
 */
using UnityEngine;

namespace Assets.Scripts.Utilities {
    public static class GameObjectUtilities {
        public static GameObject CreateMarker (Vector3 position, Color color) {
            GameObject go = GameObject.CreatePrimitive(PrimitiveType.Sphere);
            // The collider is turned off so the marker does not take part in physics or raycasts.
            go.GetComponent<Collider>().enabled = false;
            go.transform.position = position;
            go.renderer.material.SetColor("_Color", color);

            return go;
        }
    }
}
