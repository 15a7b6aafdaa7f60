/*
 * Repeats a string n times, presizing the builder to the final length.
 */
using System.Text;

namespace Assets.Scripts.Utilities.Extensions {
    public static class StringExtensions {

        public static string Multiply (this string source, int multiplier) {
            StringBuilder builder = new StringBuilder (multiplier*source.Length);

            // A multiplier of zero gives an empty string.
            for (int i = 0; i < multiplier; i++) {
                builder.Append (source);
            }

            return builder.ToString ();
        }
    }
}
