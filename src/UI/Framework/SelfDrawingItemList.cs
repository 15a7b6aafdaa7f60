/*
 * Holds SelfDrawingListable items and lets each draw itself with GUILayout inside one area. That
 * area sits in a vertical scroll view when the content is at least as tall as the rectangle.
 * AddObject calls each item's Start before storing it. The list is created lazily, so items can be
 * added before this component starts.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Attributes;
using UnityEngine;

namespace Assets.Scripts.UI.Framework
{
    /// <summary>
    /// Creates a scrollable, selectable list of <see cref="Listable"/> objects. Each object draws itself.
    /// </summary>
    [MonoDoc("Creates a scrollable, selectable list of listable objects. Each object draws itself.")]
    public class SelfDrawingItemList : GUIObject
    {
        public float itemSeparation = 5;
        public float maxItemSize = 100;

        /// <summary>
        /// When set, manualSetting replaces the estimated content height, which otherwise assumes
        /// every item is maxItemSize tall.
        /// </summary>
        public bool manuallySetViewHeight;
        public float manualSetting;

        private List<SelfDrawingListable> items;
        private Vector2 scrollPosition;

        protected override void StartProtected()
        {
            if(items == null) items = new List<SelfDrawingListable>();
            scrollPosition = Vector2.zero;
        }

        protected override void OnGUIProtected()
        {
            if (items == null) items = new List<SelfDrawingListable>();
            if (items.Count < 1) return;

            Rect area = gTransform.GetPixelRect();
            // For example, 4 items with maxItemSize 100 and separation 5 give an estimated height
            // of 420.
            float height = manuallySetViewHeight ? manualSetting : (maxItemSize + itemSeparation)*items.Count;
            Rect viewRect = new Rect(area.x, area.y, area.width, height);

            if (viewRect.height >= area.height)
            {
                scrollPosition = GUI.BeginScrollView(area, scrollPosition, viewRect, false, true);
                // Narrows the layout area by the scrollbar's fixed width so items are not drawn
                // under the bar.
                viewRect.width -= skin.verticalScrollbar.fixedWidth;
            }

            GUILayout.BeginArea(viewRect);

            foreach (SelfDrawingListable listable in items)
            {
                listable.Draw();
                // Space is added after every item, including the last.
                GUILayout.Space(itemSeparation);
            }
            
            GUILayout.EndArea();

            if (viewRect.height >= area.height)
            {
                GUI.EndScrollView(true);
            }
        }

        public void AddObject(SelfDrawingListable obj)
        {
            if (items == null) items = new List<SelfDrawingListable>();
            obj.Start();
            items.Add(obj);
        }

        /// <summary>
        /// RemoveObject, Clear and GetEnumerator do not create the list, so StartProtected or
        /// AddObject must have run before they are called.
        /// </summary>
        public void RemoveObject(int index)
        {
            items.RemoveAt(index);
        }

        public void Clear()
        {
            items.Clear();
        }

        public IEnumerator<SelfDrawingListable> GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }
}
