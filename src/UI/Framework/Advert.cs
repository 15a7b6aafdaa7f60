/*
 * Draws an ad-styled clickable region with a label. Each GUI pass it lays a background texture
 * over an area taken from a second GUITransform, then draws either the current state sprite or a
 * whole ad texture into its own rectangle. It moves the pointer through up, hover and down modes,
 * and each change raises MOUSE_CLICK, MOUSE_ENTER or MOUSE_EXIT on the cached sibling ButtonAction
 * components. StartProtected must run before OnGUIProtected, because it builds the font style and
 * caches those actions. Actions run only in play mode.
 */
using System;
using System.Linq;
using Assets.Scripts.UI.Actions;
using basic;
using UnityEngine;

namespace Assets.Scripts.UI.Framework
{
    /// <summary>
    /// A button is an interactable region that runs associated <see cref="ButtonAction"/>s on interactions.
    /// </summary>
    [RequireComponent(typeof (GUITransform))]
    [ExecuteInEditMode]
    public class Advert : GUIObject
    {
        public string text;
        public float fontSizeRatio;
        public Sprite upSprite;
        public Sprite hoverSprite;
        public Sprite downSprite;
        public Texture adTexture;
        public Texture adBackground;

        /// <summary>
        /// Separate transform that sizes the background drawn behind the ad; its computed position
        /// and dimensions are read on every pass, so it must be assigned.
        /// </summary>
        public GUITransform posAd;

        public KeyCode hotkey;

        private Rect rect;
        private GUIStyle fontStyle;
        private ButtonAction[] actions;
        /// <summary>
        /// Pointer state; it starts at UP and decides which sprite SelectSprite returns.
        /// </summary>
        private ButtonMode mode = ButtonMode.UP;

        private bool adLoaded = false;

        protected override void StartProtected()
        {
            fontStyle = new GUIStyle(skin.button);

            // Overwrites the shared Constants.adLink with a fixed value each time this component
            // starts.
            Constants.adLink = "http://www.arcade-hub.example/tag/unity";
            // Cached once, so ButtonAction components added after start are never run.
            actions = GetComponents<ButtonAction>();
        }

        protected override void OnGUIProtected()
        {
            // A hotkey press counts as one click, in the repaint pass, wherever the pointer is.
            if (Input.GetKeyDown(hotkey) && Event.current.type == EventType.Repaint) ExecuteActions(ButtonEvent.MOUSE_CLICK);
            // Stored in a field because PointIsWithin reads the rectangle from here rather than
            // taking it as a parameter.
            rect = gTransform.GetPixelRect();
            fontStyle.fontSize = (int) (rect.height*fontSizeRatio);
            
            DrawSprite(rect, SelectSprite());
            GUI.Label(rect, text, fontStyle);
            
            bool pointIsWithin = PointIsWithin(Input.mousePosition);

            if (pointIsWithin && Event.current.type == EventType.mouseDown)
            {
                mode = ButtonMode.DOWN;
            }
            // On a release inside, the mode becomes UP and the click fires; the next check then
            // turns UP straight into HOVER, so MOUSE_ENTER also fires in the same pass.
            if (pointIsWithin && Event.current.type == EventType.mouseUp)
            {
                mode = ButtonMode.UP;
                ExecuteActions(ButtonEvent.MOUSE_CLICK);
            }
            // Hover is entered from UP only; a pressed button stays DOWN when the pointer leaves,
            // so no exit fires until a later release inside.
            if (pointIsWithin && mode == ButtonMode.UP)
            {
                mode = ButtonMode.HOVER;
                ExecuteActions(ButtonEvent.MOUSE_ENTER);
            }
            if (!pointIsWithin && mode == ButtonMode.HOVER)
            {
                mode = ButtonMode.UP;
                ExecuteActions(ButtonEvent.MOUSE_EXIT);
            }
        }

        private Sprite SelectSprite()
        {
            switch (mode)
            {
                case ButtonMode.UP:
                    return upSprite;
                case ButtonMode.HOVER:
                    return hoverSprite;
                case ButtonMode.DOWN:
                    return downSprite;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private void DrawSprite(Rect guiRect, Sprite sprite)
        {
            // The background is the posAd area grown by 25 pixels on every side: a 200x100 area at
            // (10,10) becomes 250x150 at (-15,-15).
            Rect actualSize = new Rect(
                    posAd.positionResult.x-25,
                    posAd.positionResult.y-25,
                    posAd.dimensionsResult.x+50,
                    posAd.dimensionsResult.y+50);
            GUI.DrawTexture(actualSize, adBackground);
            Texture sheet;
            Rect spriteCoords;
            if (adTexture == null)
            {
                // With no ad texture the sprite's own sheet is used; otherwise the ad texture is
                // drawn whole instead.
                sheet = sprite.texture;
                spriteCoords = sprite.textureRect;
            }
            else
            {
                sheet = adTexture;
                spriteCoords = new Rect(0, 0, sheet.width, sheet.height);
            }
            // Pixel coordinates divided by sheet size give 0..1 texture coordinates: a 64x64
            // sprite at (128,0) on a 256x256 sheet gives (0.5, 0, 0.25, 0.25).
            Rect uv = new Rect(
                spriteCoords.x/sheet.width,
                spriteCoords.y/sheet.height,
                spriteCoords.width/sheet.width,
                spriteCoords.height/sheet.height
                );

            GUI.DrawTextureWithTexCoords(guiRect, sheet, uv);
        }

        private bool PointIsWithin(Vector2 point)
        {
            float x1 = rect.x;
            float x2 = x1 + rect.width;
            // Input.mousePosition counts y up from the bottom, while GUI rects count down from the
            // top, so the bounds are flipped: on a 600-pixel screen, a rect at y=100 with height
            // 50 spans mouse y 450 to 500.
            float y2 = Screen.height - rect.y - rect.height;
            float y1 = y2 + rect.height;
            return point.x >= x1 && point.x <= x2 && point.y >= y2 && point.y <= y1;
        }

        /// <summary>
        /// Executes all actions that match the given <paramref name="bEvent"/>.
        /// </summary>
        private void ExecuteActions(ButtonEvent bEvent)
        {
            // The component is marked ExecuteInEditMode, so GUI passes also happen outside play
            // mode; this return keeps actions from running there.
            if (!UnityEngine.Application.isPlaying)
            {
                return;
            }
            foreach (var ba in actions.Where(ba => ba.bEvent == bEvent)) ba.Preform();
        }
    }
}
