/*
 * Fits a camera's viewport to a vertical span of world space, measured through a second camera.
 * Start caches the target camera, so SetDimensions must run after it.
 */
using Assets.Scripts.Attributes;
using UnityEngine;

namespace Assets.Scripts.UI.Menus {

    [MonoDoc("Scales the camera's viewport to an object")]
    [RequireComponent(typeof(Camera))]
    public class EffectsCam : MonoBehaviour {
        public Camera sizeTestCam;
        private Camera targetCam;

        private void Start () {
            targetCam = GetComponent<Camera>();
        }

        public void SetDimensions (Vector3 centre, float width) {
            float height1 = centre.y + width/2.0f;
            float height2 = centre.y - width/2.0f;
            float size1 = sizeTestCam.WorldToScreenPoint(new Vector3(0, height1)).y;
            float size2 = sizeTestCam.WorldToScreenPoint(new Vector3(0, height2)).y;

            float perc1 = size1 / Screen.height;
            float perc2 = size2 / Screen.height;
            // The result is a full-width strip; e.g. edges at 300 and 500 px on a 1000 px screen
            // give y 0.3 and height 0.2.
            targetCam.rect = new Rect(0, perc2, 1.0f, perc1-perc2);

        }
    }
}
