/*
 * Works like the sprite button and also shows an advert. At start it takes the IAS component from
 * the GameObject named IAS and registers it with iasObject if none is registered. It then starts a
 * coroutine requesting a big advert and hides the ad. Each GUI pass draws the state sprite, or the
 * ad texture once one has loaded, with a label. It then moves through the up, hover and down modes
 * and runs the matching ButtonAction components in play mode. DrawSprite copies the loaded texture
 * into adTexture and sets Constants.adLink once, when Constants.showAd is set.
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
    public class breakAd : GUIObject
    {
        public string text;
        public float fontSizeRatio;
        public Sprite upSprite;
        public Sprite hoverSprite;
        public Sprite downSprite;
        public Texture adTexture;
        
        public KeyCode hotkey;

        private Rect rect;
        /// <summary>
        /// Public, but overwritten in StartProtected by the component found in the scene.
        /// </summary>
        public IAS ias;
        private GUIStyle fontStyle;
        private ButtonAction[] actions;
        private ButtonMode mode = ButtonMode.UP;

        /// <summary>
        /// Set once the loaded ad has been copied, so the copy happens at most once.
        /// </summary>
        private bool adLoaded = false;

        protected override void StartProtected()
        {
            // Requires an active GameObject named IAS in the scene; without it, this line throws.
            ias = GameObject.Find("IAS").GetComponent<IAS>();
            
            fontStyle = new GUIStyle(skin.button);

            Constants.adLink = "http://www.arcade-hub.example/tag/unity";
            actions = GetComponents<ButtonAction>();

            // iasObject.ias is set only when empty, so an instance registered earlier is kept and
            // may differ from this component's ias.
            if (iasObject.ias == null) iasObject.insertIAS(ias);
            if (iasObject.ias != null)
            {
                // The coroutine runs on this component, so it stops if this component's GameObject
                // is disabled or destroyed.
                StartCoroutine(iasObject.ias.GetAdvert(MELRATEC.Enums.AdSize.Big));
                iasObject.ias.HideAd();
            }
        }

        protected override void OnGUIProtected()
        {
            // A hotkey press counts as one click, in the repaint pass, no matter where the pointer is.
            if (Input.GetKeyDown(hotkey) && Event.current.type == EventType.Repaint) ExecuteActions(ButtonEvent.MOUSE_CLICK);
            rect = gTransform.GetPixelRect();
            fontStyle.fontSize = (int) (rect.height*fontSizeRatio);
            
            DrawSprite(rect, SelectSprite());
            GUI.Label(rect, text, fontStyle);
            
            bool pointIsWithin = PointIsWithin(Input.mousePosition);

            if (pointIsWithin && Event.current.type == EventType.mouseDown)
            {
                mode = ButtonMode.DOWN;
            }
            if (pointIsWithin && Event.current.type == EventType.mouseUp)
            {
                mode = ButtonMode.UP;
                ExecuteActions(ButtonEvent.MOUSE_CLICK);
            }
            // Hover is entered from UP only; a release inside sets UP, so MOUSE_ENTER fires in the
            // same pass as the click.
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
            Texture sheet;
            Rect spriteCoords;
            // Once a loaded ad texture is set, it replaces the sprite sheet and is drawn whole.
            if (adTexture == null)
            {
                sheet = sprite.texture;
                spriteCoords = sprite.textureRect;
            }
            else
            {
                sheet = adTexture;
                spriteCoords = new Rect(0, 0, sheet.width, sheet.height);
            }
            Rect uv = new Rect(
                spriteCoords.x/sheet.width,
                spriteCoords.y/sheet.height,
                spriteCoords.width/sheet.width,
                spriteCoords.height/sheet.height
                );

            GUI.DrawTextureWithTexCoords(guiRect, sheet, uv);

            //Если у нас получилось загрузить рекламу, то мы грузим ссылку, текстуру и отображаем все на панели
            if (!adLoaded)
            {
                // This check repeats on every draw until it succeeds; adTexture set here is first
                // used on the next draw.
                if (Constants.showAd && iasObject.ias != null && iasObject.ias.LoadedAdTexture != null)
                {
                    adTexture = iasObject.ias.LoadedAdTexture;
                    // The ad's description replaces the fixed link set at start.
                    Constants.adLink = iasObject.ias.LoadedAdInfo.Description;
                    adLoaded = true;
                }
            }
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
            // Only actions whose bEvent equals the given event run, in the cached order.
            foreach (var ba in actions.Where(ba => ba.bEvent == bEvent)) ba.Preform();
        }
    }
}
