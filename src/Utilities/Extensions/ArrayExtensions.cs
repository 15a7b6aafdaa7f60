/*
 * Array extensions: Append returns a copy one element longer, ending with the new item;
 * ListElements concatenates items as strings.
 */
using System;
using System.Text;

namespace Assets.Scripts.Utilities.Extensions {
    public static class ArrayExtensions {

        public static T[] Append <T> (this T[] array, T newObject) {
            Array.Resize(ref array, array.Length+1);
            array[array.Length-1] = newObject;
            return array;
        }
        
        public static string ListElements<T> (this T[] array, string separator) {
            var builder = new StringBuilder();
        
            foreach (T t in array) {
                // The separator follows every item, so {1, 2} with "," gives "1,2,".
                builder.Append (t + separator);
            }

            return builder.ToString ();
        }
    }
}
