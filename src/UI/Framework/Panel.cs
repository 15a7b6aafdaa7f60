/*
 * Draws a stretched background over its transform's rounded pixel rectangle. When an edge texture
 * is set, it also draws a border made of that texture, rotated onto each side. Each side goes
 * through DrawEdge, which rotates the GUI matrix around the strip's top-left corner, draws the
 * strip and an optional corner, then restores the matrix.
 */
using Assets.Scripts.Attributes;
using UnityEngine;

namespace Assets.Scripts.UI.Framework
{
    /// <summary>
    /// An empty rectangle that can have other GUIObjects as children.
    /// </summary>
    [MonoDoc("An empty rectangle that can have other GUIObjects as children.")]
    public class Panel : GUIObject
    {
        public Texture2D background;
        public Texture2D edge;
        public Texture2D corner;
        public int pixelInset;
        
        protected override void OnGUIProtected()
        {
            Vector2 pos = gTransform.GetPixelPosition();
            Vector2 dim = gTransform.GetPixelDimensions();
        	//Does not display anything without rounding, no idea why
            pos.x = Mathf.RoundToInt(pos.x);
            pos.y = Mathf.RoundToInt(pos.y);
            dim.x = Mathf.RoundToInt(dim.x);
            dim.y = Mathf.RoundToInt(dim.y);

            Rect drawRegion = new Rect(pos.x, pos.y, dim.x, dim.y);
            GUI.DrawTexture(drawRegion, background, ScaleMode.StretchToFill);

            if (edge == null) return;
            // The four strips are placed so that rotating each by 0, 90, 180 and 270 degrees about
            // its own top-left corner lands it on the top, right, bottom and left side. pixelInset
            // pulls each strip inward. The side strips use dim.y as their length.
            Rect tRect = new Rect(pos.x, pos.y - edge.height + pixelInset, dim.x, edge.height);
            DrawEdge(tRect, 0);
            tRect = new Rect(pos.x + dim.x + edge.height - pixelInset-0.5f, pos.y - 1, dim.y, edge.height);
            DrawEdge(tRect, 90);
            tRect = new Rect(pos.x + dim.x-1, pos.y + dim.y + edge.height - pixelInset - 1, dim.x, edge.height);
            DrawEdge(tRect, 180);
            tRect = new Rect(pos.x - edge.height + pixelInset-0.5f, pos.y + dim.y, dim.y, edge.height);
            DrawEdge(tRect, 270);
        }

        private void DrawEdge(Rect rect, float angle)
        {
            var oldMatrix = GUI.matrix;
            // Rotation changes GUI.matrix, which affects every later GUI draw until it is
            // restored.
            GUIUtility.RotateAroundPivot(angle, new Vector2(rect.x, rect.y));
            GUI.DrawTexture(rect, edge);
            // The corner, when set, is placed at the far end of the edge, pulled back by
            // pixelInset.
            if (corner != null)
            {
                rect.x += rect.width;
                rect.x -= pixelInset;
                rect.width = corner.width;
                rect.height = corner.height;
                GUI.DrawTexture(rect, corner);
            }
            // Restoring the saved matrix keeps this rotation out of the next side and out of other
            // GUI objects.
            GUI.matrix = oldMatrix;
        }
    }
}
