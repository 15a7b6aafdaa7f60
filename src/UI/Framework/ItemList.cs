/*
 * Keeps a list of Listable items and draws each as a row: a tinted square icon next to a name
 * button, inside a scroll view when the rows outgrow the rectangle. Clicking a row's button stores
 * its index as the selection, with -1 meaning none. RemoveObject keeps that index on the same
 * item. Every public method except GetSelectedIndex calls EnsureStarted, so items can be added
 * before Start has run.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Attributes;
using UnityEngine;

namespace Assets.Scripts.UI.Framework
{
    /// <summary>
    /// Creates a scrollable, selectable list of <see cref="Listable"/> objects. Each object is represented by a button and icon.
    /// </summary>
    [MonoDoc("Creates a scrollable, selectable list of listable objects. Each object is represented by a button and icon.")]
    public class ItemList : GUIObject
    {
        public float itemSeparation = 5;
        public float itemSizeRatio = 0.25f;
        /// <summary>
        /// AddObject and AddObjectAt refuse any insert that would push Count past this, and play
        /// tooManyItemsAudio if it is set.
        /// </summary>
        public int maxItems = 9999;
        public AudioClip tooManyItemsAudio;
        public Texture2D highlight;
        public AudioClip clickAudio;

        private List<Listable> items;
        private Vector2 scrollPosition;
        private int selected = -1;

        protected override void StartProtected()
        {
            EnsureStarted();
            scrollPosition = Vector2.zero;
        }

        protected override void OnGUIProtected()
        {
            if (items.Count < 1) return;   

            Rect rect = gTransform.GetPixelRect();
            // Rows are as tall as itemSizeRatio of the width, and the icon is that size square: a
            // 200-pixel-wide list at 0.25 gets 50-pixel rows.
            float elementSize = rect.width*itemSizeRatio;

            // Content height is the row count times (size + separation): 3 rows of 50 with
            // separation 5 give 165.
            Rect viewRect = new Rect(rect.x, rect.y, rect.width, (elementSize + itemSeparation)*items.Count);

            // The scroll view opens only when the content is at least as tall as the list. The
            // same test later decides whether to close it, so the two conditions must stay
            // identical.
            if (viewRect.height >= rect.height)
            {
                scrollPosition = GUI.BeginScrollView(rect, scrollPosition, viewRect, false, true);
            }

            GUI.BeginGroup(viewRect);

            for (int i = 0; i < items.Count; i++)
            {
                // Row rects are relative to the enclosing group, so row i starts i*(size +
                // separation) below the top of the content.
                Rect area = new Rect(0f, i*(elementSize + itemSeparation), rect.width, elementSize);
                GUI.BeginGroup(area);

                Listable listable = items[i];
                Color old = GUI.color;
                GUI.color = listable.GetIconTint();
                Rect iconRect = new Rect(0f, 0, elementSize, elementSize);
                GUI.DrawTexture(iconRect, listable.GetIcon());
                GUI.color = old;

                Rect buttonRect = new Rect(elementSize, 0f, rect.width - elementSize, elementSize);
                if (GUI.Button(buttonRect, listable.GetName()))
                {
                    if (clickAudio != null) AudioSource.PlayClipAtPoint(clickAudio, Vector3.zero);
                    selected = i;
                }

                // Drawn after the button so the highlight lies on top of it.
                if (i == selected && highlight != null)
                {
                    GUI.DrawTexture(buttonRect, highlight, ScaleMode.StretchToFill);
                }

                GUI.EndGroup();
            }

            GUI.EndGroup();

            if (viewRect.height >= rect.height)
            {
                GUI.EndScrollView(true);
            }
        }

        public void AddObject(Listable obj)
        {
            EnsureStarted();
            if ((Count() + 1) > maxItems)
            {
                if(tooManyItemsAudio!=null) AudioSource.PlayClipAtPoint(tooManyItemsAudio, Vector3.zero);
                return;
            }
            items.Add(obj);
        }

        public void AddObjectAt(Listable obj, int index, bool removeOld)
        {
            EnsureStarted();
            // The check counts the new item even when removeOld will drop one, so replacing an
            // item in a full list is refused.
            if ((Count() + 1) > maxItems)
            {
                if (tooManyItemsAudio != null) AudioSource.PlayClipAtPoint(tooManyItemsAudio, Vector3.zero);
                return;
            }
            items.Insert(index, obj);
            // After the insert, the item that was at index has moved to index+1; removing it turns
            // the call into a replacement.
            if (removeOld && index + 1 < items.Count) RemoveObject(index + 1);
        }

        public void RemoveObject(int index)
        {
            EnsureStarted();
            items.RemoveAt(index);
            // The selection moves back one when its item or an item before it is removed, so it
            // stays on the same item.
            if (selected == index)
            {
                if (selected > 0) --selected;
                // Reached only after removing the selected first item: the selection clears if the
                // list is now empty, and otherwise stays on the item that moved into slot 0.
                if (selected == 0 && items.Count == 0) selected = -1;
            }
            else if (selected > index) --selected;
        }

        public void Clear()
        {
            EnsureStarted();
            items.Clear();
            selected = -1;
        }

        public Listable GetSelected()
        {
            EnsureStarted();
            // Returns null when nothing is selected; otherwise indexes the list directly.
            return selected == -1 ? null : items[selected];
        }

        public int GetSelectedIndex()
        {
            return selected;
        }

        public IEnumerator<Listable> GetEnumerator()
        {
            EnsureStarted();
            return items.GetEnumerator();
        }

        public int Count()
        {
            EnsureStarted();
            return items.Count;
        }

        private void EnsureStarted()
        {
            // Lazy creation lets any public method run before or without StartProtected.
            if (items == null) items = new List<Listable>();
        }
    }
}
