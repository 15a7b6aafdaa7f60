/*
 * Draws a clickable sprite button with a label and runs the sibling ButtonAction components whose
 * event matches what the pointer does. Each GUI pass recomputes the pixel rectangle and draws the
 * sprite for the current up, hover or down mode. It then advances that mode from the pointer
 * position and the current event type. StartProtected must run first, because it creates the font
 * style and caches the actions. Actions run only in play mode.
 */
using System;
using System.Linq;
using Assets.Scripts.UI.Actions;
using UnityEngine;

namespace Assets.Scripts.UI.Framework
{
    /// <summary>
    /// A button is an interactable region that runs associated <see cref="ButtonAction"/>s on interactions.
    /// </summary>
    [RequireComponent(typeof (GUITransform))]
    [ExecuteInEditMode]
    public class Button : GUIObject
    {
        public string text;
        public float fontSizeRatio;
        public Sprite upSprite;
        public Sprite hoverSprite;
        public Sprite downSprite;
        
        public KeyCode hotkey;

        /// <summary>
        /// Kept in a field because PointIsWithin reads it from here.
        /// </summary>
        private Rect rect;
        private GUIStyle fontStyle;
        private ButtonAction[] actions;
        private ButtonMode mode = ButtonMode.UP;

        protected override void StartProtected()
        {
            fontStyle = new GUIStyle(skin.button);
            actions = GetComponents<ButtonAction>();
        }

        protected override void OnGUIProtected()
        {
            // A hotkey press raises one click, in the repaint pass, regardless of where the pointer is.
            if (Input.GetKeyDown(hotkey) && Event.current.type == EventType.Repaint) ExecuteActions(ButtonEvent.MOUSE_CLICK);
            rect = gTransform.GetPixelRect();
            // The font size follows the rectangle height: a 40-pixel-high button with ratio 0.5
            // gets size 20, and the cast truncates any fraction.
            fontStyle.fontSize = (int) (rect.height*fontSizeRatio);
            DrawSprite(rect, SelectSprite());
            GUI.Label(rect, text, fontStyle);
            
            bool pointIsWithin = PointIsWithin(Input.mousePosition);

            // Only a press inside the area enters DOWN, so a drag that starts outside never shows
            // the down sprite.
            if (pointIsWithin && Event.current.type == EventType.mouseDown)
            {
                mode = ButtonMode.DOWN;
            }
            if (pointIsWithin && Event.current.type == EventType.mouseUp)
            {
                mode = ButtonMode.UP;
                ExecuteActions(ButtonEvent.MOUSE_CLICK);
            }
            // Hover is entered only from UP. While DOWN, leaving the area changes nothing. A
            // release inside sets UP, so this check also fires MOUSE_ENTER in the same pass as the
            // click.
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
            Texture sheet = sprite.texture;
            Rect spriteCoords = sprite.textureRect;
            // Converts the sprite's pixel rect to 0..1 coordinates on its sheet: a 64x64 sprite at
            // (128,0) on a 256x256 sheet gives (0.5, 0, 0.25, 0.25).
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
            // The y bounds are flipped because mouse y counts from the bottom: on a 600-pixel
            // screen, a rect at y=100 with height 50 matches mouse y 450 to 500.
            float y2 = Screen.height - rect.y - rect.height;
            float y1 = y2 + rect.height;
            return point.x >= x1 && point.x <= x2 && point.y >= y2 && point.y <= y1;
        }

        /// <summary>
        /// Executes all actions that match the given <paramref name="bEvent"/>.
        /// </summary>
        private void ExecuteActions(ButtonEvent bEvent)
        {
            if (!UnityEngine.Application.isPlaying)
            {
                return;
            }
            // Every cached action whose bEvent equals the given event runs, in the cached array's
            // order; if none match, nothing happens.
            foreach (var ba in actions.Where(ba => ba.bEvent == bEvent)) ba.Preform();
        }
    }
}
