/*
 * Draws a label in its transform's rectangle, with the font size scaled to the rectangle's height
 * and a set text color. StartProtected must run first, because it copies the skin's label style,
 * optionally with a background texture. OnGUIProtected then adjusts that copy on each pass.
 */
using Assets.Scripts.UI;
using UnityEngine;

namespace Assets.Scripts.UI.Framework
{
    /// <summary>
    /// A GUIObject that displays a string of text.
    /// </summary>
    public class Text : GUIObject
    {
        public string text;
        public Texture2D textureOverride;
        public float fontSizeRatio;
        public Color textColor;

        private GUIStyle labelStyle;

        protected override void StartProtected()
        {
            labelStyle = new GUIStyle(skin.label);
            if (textureOverride != null) labelStyle.normal.background = textureOverride;
        }

        protected override void OnGUIProtected()
        {
            Rect rect = gTransform.GetPixelRect();
            // A 30-pixel-high rect with ratio 0.6 gives size 18; the cast truncates.
            labelStyle.fontSize = (int)(rect.height * fontSizeRatio);
            labelStyle.normal.textColor = textColor;
            GUI.Label(rect, text, labelStyle);
        }
    }
}
