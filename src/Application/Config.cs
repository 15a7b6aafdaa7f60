/*
 * Reads typed settings from an XML text asset named "config" loaded through Resources, each
 * addressed by an XPath below the root config element. GetInt, GetFloat and GetBool all go through
 * GetString, which parses the document on first use and caches it in static fields.
 */
using System;
using System.Globalization;
using System.IO;
using Assets.Scripts.Attributes;
using UnityEngine;
using System.Xml.XPath;


namespace Assets.Scripts.Application
{
	public class Config
	{
		private const string CONFIG_PATH = "config";
		private const string PREFIX = "config/";
		private static XPathDocument doc;
		private static XPathNavigator nav;

        public static int GetInt(string xPath)
        {
            var s = GetString(xPath);
            int i = -1;
            try
            {
                i = Int32.Parse(s, CultureInfo.InvariantCulture);
            }
            catch (Exception e)
            {
                UnityEngine.Debug.Log("Unable to parse integer from given XML path - " + e.Message);
            }

            return i;
        }

        public static float GetFloat(string xPath)
        {
            var s = GetString(xPath);
            float f = -1;
            try
            {
                f = Single.Parse(s, CultureInfo.InvariantCulture);
            }
            catch (Exception e)
            {
                UnityEngine.Debug.Log("Unable to parse float from given XML path - " + e.Message);
            }

            return f;
        }

        public static bool GetBool(string xPath)
        {
            var s = GetString(xPath);
            // Case-sensitive: only lowercase "true" gives true; "True", "1" or a missing path give
            // false.
            return "true".Equals(s);
        }

        public static string GetString(string xPath)
		{
			// Callers pass paths below the root, so "audio/volume" becomes "config/audio/volume".
			xPath = PREFIX + xPath;

			// A failed load throws before doc is set, so the next call tries loading again.
			if (doc == null)
			{
				var file = Resources.Load(CONFIG_PATH) as TextAsset;
				if (file == null)
				{
					throw new NullReferenceException("Unable to load config");
				}

				doc = new XPathDocument(new MemoryStream(file.bytes));
				nav = doc.CreateNavigator();
			}

			var expr = nav.Compile(xPath);
			var res = nav.Select(expr);
			var found = res.MoveNext();

			// Only the first match is used; a missing node returns null, which GetInt and GetFloat
			// turn into -1 and GetBool into false.
			if (!found || res.Current == null || res.Current.Value == null)
			{
				Debug.LogError("Invalid xPath to XML config file: '" + xPath + "'");
				return null;
			}

			return res.Current.Value;
		}
	}
}
