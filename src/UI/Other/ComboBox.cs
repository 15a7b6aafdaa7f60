/*
 * Draws an immediate-mode GUI drop-down: a button that, once clicked, is replaced by a one-column
 * selection grid drawn from the same top-left corner, and each call returns the selected index.
 * The shorter overloads supply default "button" and "box" styles and end in the six-argument List.
 * Static fields shared by every instance record which control opened last; opening a different one
 * sets a shared flag that makes the next List call close its own list.
 */
using UnityEngine;

namespace Assets.Scripts.UI.Other {

    public class ComboBox {
        /// <summary>
        /// Control ID of the last box opened; -1 before any box has been opened.
        /// </summary>
        private static int useControlID = -1;
        private static bool forceToUnShow = false;
        private int selectedItemIndex = 0;

        public bool IsClicked { get; private set; }

        public ComboBox(int startIndex)
        {
            selectedItemIndex = startIndex;
        }

        public int List (Rect rect, string buttonText, GUIContent[] listContent, GUIStyle listStyle) {
            return List(rect, new GUIContent(buttonText), listContent, (GUIStyle)"button", (GUIStyle)"box", listStyle);
        }

        public int List (Rect rect, GUIContent buttonContent, GUIContent[] listContent, GUIStyle listStyle) {
            return List(rect, buttonContent, listContent, (GUIStyle)"button", (GUIStyle)"box", listStyle);
        }

        public int List (Rect rect, string buttonText, GUIContent[] listContent, GUIStyle buttonStyle, GUIStyle boxStyle, GUIStyle listStyle) {
            return List(rect, new GUIContent(buttonText), listContent, buttonStyle, boxStyle, listStyle);
        }
        
        public int List (Rect rect, GUIContent buttonContent, GUIContent[] listContent, GUIStyle buttonStyle, GUIStyle boxStyle, GUIStyle listStyle) {
            if (forceToUnShow) {
                forceToUnShow = false;
                IsClicked = false;
            }

            bool done = false;

            int controlID = GUIUtility.GetControlID(FocusType.Passive);
            switch (Event.current.GetTypeForControl(controlID)) {
                // Closing on mouse-up is deferred until after the grid below has been drawn for
                // this event.
                case EventType.MouseUp:
                    if (IsClicked) {
                        done = true;
                    }
                    break;
            }

            if (!IsClicked && GUI.Button(rect, buttonContent, buttonStyle)) {
                if (useControlID == -1) {
                    useControlID = controlID;
                    IsClicked = false;
                }

                if (useControlID != controlID) {
                    forceToUnShow = true;
                    useControlID = controlID;
                }

                IsClicked = true;
            }

            if (IsClicked) {
                // Height is the first item's height times the count, e.g. 5 items of 20 px give
                // 100; an empty listContent throws here.
                Rect listRect = new Rect(rect.x, rect.y, rect.width, listStyle.CalcHeight(listContent[0], 1.0f)*listContent.Length);
                GUI.Box(listRect, string.Empty, boxStyle);

                selectedItemIndex = GUI.SelectionGrid(listRect, selectedItemIndex, listContent, 1, listStyle);
            }
            
            if (done) {
                IsClicked = false;
            }

            return GetSelectedItemIndex();
        }

        public int GetSelectedItemIndex() {
            return selectedItemIndex;
        }
    }
}
