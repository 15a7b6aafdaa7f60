/*
 * Draws an editable text box in its transform's rectangle and keeps each edit only if it passes
 * the chosen regex filter. StartProtected must run first to copy the skin's text-field style.
 */
using System.Text.RegularExpressions;
using UnityEngine;

namespace Assets.Scripts.UI.Framework
{
    /// <summary>
    /// A TextField replaces the Unity TextField, if one can be used
    /// </summary>
    [RequireComponent(typeof(GUITransform))]
    [ExecuteInEditMode]
    public class TextField : GUIObject
    {
        public string text;
        public float fontSizeRatio;
        public int maxLength;
        public bool useAllowRegex;
        public bool useBanRegex;
        public string allowRegex = @"\w";
        public string banRegex;

        private GUIStyle style;
        protected override void StartProtected()
        {
            style = new GUIStyle(skin.textField);
        }
    
        protected override void OnGUIProtected()
        {
            Rect rect = gTransform.GetPixelRect();
            style.fontSize = (int) (rect.height*fontSizeRatio);

            string result = GUI.TextField(rect, text, maxLength, style);

            // The allow pattern takes precedence over the ban pattern. Regex.Match succeeds on a
            // match anywhere, so with the default \w an edit is kept if it has at least one word
            // character. A rejected edit leaves text unchanged, so the box shows the old value on
            // the next pass.
            if (useAllowRegex)
            {
                Match match = Regex.Match(result, allowRegex);
                if (match.Success) text = result;
            }
            else if (useBanRegex)
            {
                // An edit is rejected if any part of it matches the ban pattern.
                Match match = Regex.Match(result, banRegex);
                if (!match.Success) text = result;
            }
            else
            {
                text = result;
            }
        }
    }
}
