/*
 * Transform hierarchy helpers: a depth-first search for a transform by name, starting with the
 * target itself, and a slash-separated path from the root down to a transform. GetPath relies on
 * GetHighestParent, which walks up the parents and records each name.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Assets.Scripts.Utilities.Extensions {
    public static class TransformExtensions {

        public static Transform SearchChildren (this Transform target, string name) {

            // The target is checked first, then each child's whole subtree in order, so the first
            // match found wins.
            if (target.name == name) {
                return target;
            }

            for (int i = 0; i < target.childCount; i++) {
                Transform res = SearchChildren (target.GetChild(i), name);
                if (res != null) {
                    return res;
                }
            }

            return null;
        }

        public static string GetPath (this Transform me) {
            List<string> path = new List<string> ();

            me.GetHighestParent (path);
            // Names are gathered leaf first; once reversed, a child "Arm" under root "Body" yields
            // "/Body/Arm".
            path.Reverse ();

            StringBuilder builder = new StringBuilder ();
            foreach (string part in path) {
                builder.Append ("/" + part);
            }

            return builder.ToString ();
        }

        private static Transform GetHighestParent (this Transform me, List<string> path) {
            path.Add (me.name);
            
            if (me.parent == null) {
                return me;
            } else {
                return GetHighestParent (me.parent, path);
            }
        }
    }
}
