namespace Assets.Scripts.UI.Framework
{
    /// <summary>
    /// A GUIObject that draws a texture.
    /// </summary>
    public class Rectangle : GUIObject
    {
        public UnityEngine.Texture2D texture;
        public UnityEngine.ScaleMode scaleMode;
        
        protected override void OnGUIProtected()
        {
            // Draws over the whole pixel rect of the transform.
            UnityEngine.GUI.DrawTexture(gTransform.GetPixelRect(), texture, scaleMode);
        }
    }
}
