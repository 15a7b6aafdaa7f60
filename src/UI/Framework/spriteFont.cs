/*
 * Reads the saved score into Constants.highScore on Awake and draws it on every GUI pass as digits
 * cut from one sprite strip. The score is left-padded with zeros to at least seven places. The
 * background texture is treated as ten equal digit cells, 0 to 9 from left to right. When an edge
 * texture is set, it also draws a rotated border as Panel does; here the corner texture must be
 * set as well.
 */
using Assets.Scripts.Attributes;
using UnityEngine;
using basic;  

namespace Assets.Scripts.UI.Framework
{
    /// <summary>
    /// Draws the stored high score as a row of digit sprites.
    /// </summary>
    [MonoDoc("An empty rectangle that can have other GUIObjects as children.")]
    public class spriteFont : GUIObject
    {
        public Texture2D background;
        public Texture2D edge;
        public Texture2D corner;
        public int pixelInset;

        void Awake()
        {
            // PlayerPrefs.GetInt returns 0 when the key is absent, so a first run shows 0000000.
            Constants.highScore = PlayerPrefs.GetInt("score");
        }

        protected override void OnGUIProtected()
        {
            Vector2 pos = gTransform.GetPixelPosition();
            Vector2 dim = gTransform.GetPixelDimensions();
        	//Does not display anything without rounding, no idea why
            pos.x = Mathf.RoundToInt(pos.x);
            pos.y = Mathf.RoundToInt(pos.y);
            dim.x = Mathf.RoundToInt(dim.x);
            dim.y = Mathf.RoundToInt(dim.y);
            string temp = Constants.highScore.ToString();
            // A score of 4213 becomes 0004213; scores with seven or more digits are left as they
            // are.
            for(; temp.Length <7; temp = "0" + temp)
            {}
			string[] scoreplace = new string[temp.Length];
			for(int i = 0; i<temp.Length; i++)
			{
				scoreplace[i] = temp.Substring(i,1);
			}
            for(int i=0; i<scoreplace.Length; i++)
            {
                // Each digit is dim.x wide but steps right by dim.x - 12, so neighbours overlap by
                // 12 pixels: with dim.x 40, digits start at 0, 28 and 56 past pos.x.
                Rect drawRegion = new Rect(pos.x + dim.x * i-12*i, pos.y, dim.x, dim.y);
                // Digit d reads the horizontal texture range 0.1d to 0.1d + 0.1 at full height:
                // digit 7 reads 0.7 to 0.8 of the strip.
                Rect spriteRectImage = new Rect(0.1f * System.Convert.ToInt32(scoreplace[i]), 0f, 0.1f, 1f);
                GUI.DrawTextureWithTexCoords(drawRegion, background, spriteRectImage);                
            }

            if (edge == null) return;
            Rect tRect = new Rect(pos.x, pos.y - edge.height + pixelInset, dim.x, edge.height);
            DrawEdge(tRect, 0);
            tRect = new Rect(pos.x + dim.x + edge.height - pixelInset - 0.5f, pos.y - 1, dim.y, edge.height);
            DrawEdge(tRect, 90);
            tRect = new Rect(pos.x + dim.x - 1, pos.y + dim.y + edge.height - pixelInset - 1, dim.x, edge.height);
            DrawEdge(tRect, 180);
            tRect = new Rect(pos.x - edge.height + pixelInset - 0.5f, pos.y + dim.y, dim.y, edge.height);
            DrawEdge(tRect, 270);
        }

        private void DrawEdge(Rect rect, float angle)
        {
            var oldMatrix = GUI.matrix;
            GUIUtility.RotateAroundPivot(angle, new Vector2(rect.x, rect.y));
            GUI.DrawTexture(rect, edge);
            // The corner is placed at the far end of the strip, pulled back by pixelInset, in the
            // same rotated frame.
            rect.x += rect.width;
            rect.x -= pixelInset;
            rect.width = corner.width;
            rect.height = corner.height;
            GUI.DrawTexture(rect, corner);
            GUI.matrix = oldMatrix;
        }
    }
}
