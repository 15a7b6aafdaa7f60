/*
 * Draws a tinted texture stretched or fitted by scaleMode into its transform's pixel rectangle, or
 * nothing when no texture is set.
 */
using UnityEngine;

namespace Assets.Scripts.UI.Framework
{
    /// <summary>
    /// A GUIObject that can only draw an image.
    /// </summary>
    public class Image : GUIObject
    {
        public Texture2D image;
        public ScaleMode scaleMode;
        public Color tint;

        protected override void OnGUIProtected()
        {
            if (image == null) return;   
            // GUI.color is global, so the previous color is restored afterwards to keep the tint
            // off later GUI elements.
            Color old = GUI.color;
            Rect position = gTransform.GetPixelRect();
            GUI.color = tint;
            GUI.DrawTexture(position, image, scaleMode);
            GUI.color = old;
        }
    }
}
