/*
 * Reflection helpers that find a custom attribute of type T, including inherited ones, on a field
 * or a type. GetAttribute returns null unless exactly one match exists; HasAttribute accepts one
 * or more.
 */
using System;
using System.Reflection;

namespace Assets.Scripts.Utilities {
    public static class AttributeUtilities {

        public static T GetAttribute <T>(FieldInfo field) where T : Attribute
        {
            var attributes = field.GetCustomAttributes(typeof(T), true);

            // Two or more matches, e.g. from AllowMultiple, also give null rather than the first.
            if (attributes.Length != 1) {
                return null;
            }
            
            return (T)attributes[0];
        }

        public static T GetAttribute <T>(Type type) where T : Attribute
        {
            var attributes = type.GetCustomAttributes(typeof(T), true);

            if (attributes.Length != 1) {
                return null;
            }

            return (T)attributes[0];
        }

        public static bool HasAttribute <T> (FieldInfo field) where T : Attribute {
            // A null field counts as having no attribute; the Type overloads have no such check.
            if (field == null) {
                return false;
            }

            var attributes = field.GetCustomAttributes(typeof(T), true);
            return attributes.Length >= 1;
        }

        public static bool HasAttribute <T> (Type type) where T : Attribute {
            var attributes = type.GetCustomAttributes(typeof(T), true);
            return attributes.Length >= 1;
        }
    }
}
