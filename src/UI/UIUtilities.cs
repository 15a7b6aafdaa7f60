/*
 * Looks up textures whose names are plain integers, loaded once from a Resources folder named in
 * config, and returns the one that matches a number. LoadNumberedIcons validates every object and
 * caches the list; GetNumberedIcon scans that list linearly, parsing each name, and logs an error
 * and returns null when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Assets.Scripts.Application;
using UnityEngine;

namespace Assets.Scripts.UI {
    public static class UIUtilities {

        /// <summary>
        /// Read once, when the class is first used.
        /// </summary>
        private static readonly string NUMBERED_ICON_DIRECTORY = Config.GetString ("gui/numbered_spell_icons_directory");
        private static List<Texture2D> cachedIcons;

        public static Texture2D GetNumberedIcon (int num) {

            List<Texture2D> icons = LoadNumberedIcons ();

            foreach (Texture2D icon in icons) {
                // Names were checked as all digits at load, e.g. "07" parses to 7; a digit string
                // too large for int would throw here.
                int number = int.Parse(icon.name, System.Globalization.CultureInfo.InvariantCulture);

                if (num == number) {
                    return icon;
                }
            }

            Debug.LogError ("No numbered icon for " + num + " found");
            return null;
        }

        private static List<Texture2D> LoadNumberedIcons () {

            if (cachedIcons != null) {
                return cachedIcons;
            }

            UnityEngine.Object[] sprites = Resources.LoadAll (NUMBERED_ICON_DIRECTORY);

            if (sprites == null) {
                throw new NullReferenceException ("No icons found at " + NUMBERED_ICON_DIRECTORY);
            }

            List<Texture2D> icons = new List<Texture2D> ();

            foreach (Texture2D tex in sprites) {
                // A null entry aborts the whole load, leaving the cache unset.
                if (tex == null) {
                    throw new InvalidCastException ("Unable to load icon as Texture in " + NUMBERED_ICON_DIRECTORY);
                }

                // The whole name must be digits, as GetNumberedIcon parses it.
                if (!Regex.Match (tex.name, @"^\d+$").Success) {
                    throw new NullReferenceException ("Numbered icons must ONLY have a number as their name: " + tex.name);
                }

                icons.Add (tex);
            }

            // Cached only once every icon has passed, so a failed load is tried again.
            cachedIcons = icons;
            return cachedIcons;
        }   
    }
}
