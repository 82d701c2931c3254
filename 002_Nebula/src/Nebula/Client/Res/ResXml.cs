using System;
using System.Globalization;
using Nebula.Resources;
using UnityEngine;

namespace Nebula.Client.Res
{
    /// <summary>
    /// Reads the game data tables: XML text assets under Resources/DataClient, through
    /// sXDocument. A table whose file is absent reads as empty.
    /// </summary>
    public static class ResXml
    {
        /// <summary>
        /// The root element of the table file (e.g. "leveling" for DataClient/leveling.xml); an
        /// element with no children when the file is absent.
        /// </summary>
        public static sXElement Root(string file)
        {
            var doc = new sXDocument();
            var asset = UnityEngine.Resources.Load<TextAsset>("DataClient/" + file);
            if (asset != null)
            {
                doc.ParseXml(asset.text);
            }
            return doc.GetElement(file);
        }

        public static int Int(sXElement element, string name, int defaultValue = 0)
        {
            string text = element.GetString(name);
            if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            {
                return int.Parse(text.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            }
            int value;
            return int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        public static float Float(sXElement element, string name)
        {
            float value;
            return float.TryParse(element.GetString(name), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0f;
        }

        /// <summary>
        /// The enum value named by the attribute (or given as its number); the default when missing.
        /// </summary>
        public static T Enum<T>(sXElement element, string name) where T : struct
        {
            T value;
            return System.Enum.TryParse(element.GetString(name), true, out value) ? value : default(T);
        }
    }
}
