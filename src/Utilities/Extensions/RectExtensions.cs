/*
 * Scales a Rect's size by a factor while keeping its centre fixed.
 */
using UnityEngine;

namespace Assets.Scripts.Utilities.Extensions {
    public static class RectExtensions {
        
        public static Rect Expand (this Rect rect, float multuply) {
            float width = rect.width * multuply;
            float height = rect.height * multuply;

            // e.g. (0,0,10,10) scaled by 2 gives (-5,-5,20,20).
            float x = rect.x + rect.width/2.0f - width/2.0f;
            float y = rect.y + rect.height/2.0f - height/2.0f;

            return new Rect (x, y, width, height);
        }
    }
}
