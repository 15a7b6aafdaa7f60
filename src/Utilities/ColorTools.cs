/*
 * Builds a solid-colour texture: every pixel is set to one colour, and Apply uploads the result.
 */
using UnityEngine;

namespace Assets.Scripts.Utilities {
    public static class ColorTools {

        public static Texture2D MakeTextureOfColor(int width, int height, Color col)
        {
            Color[] color_array = new Color[width * height];
            for(int i = 0; i < color_array.Length; i++)
            {
                color_array[i] = col;
            }
            Texture2D tex = new Texture2D(width, height);
            // SetPixels needs one entry per pixel, e.g. 8 for a 4×2 texture.
            tex.SetPixels(color_array);
            tex.Apply();
            return tex;
        }
    }
}
