/*
 * Loads localized strings from every TextAsset under the DataClient/Strings Resources folder into
 * one key-to-text map and serves lookups from it. Each asset is parsed as XML with a strings root,
 * and each string entry takes the attribute named after UserSettings' current language.
 * LoadStrings must run before Get or String, because the map stays null until then. The language
 * is read at load time, so a language change needs another LoadStrings call to rebuild the map.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using UnityEngine;
using Nebula.Unity;

namespace Nebula.Resources
{
    public class StringResource : IStringCache
    {
        Dictionary<string, string> m_Strings;

        public string Get(string key) 
        {
            return String(key);
        }

        public void LoadStrings()
        {
            m_Strings = LoadAllStringFromFiles("DataClient/Strings");
        }

        Dictionary<string, string> LoadAllStringFromFiles(string directoryPath)
        {
            Dictionary<string, string> strings = new Dictionary<string, string>();

            TextAsset[] objects = UnityEngine.Resources.LoadAll<TextAsset>("DataClient/Strings");

            try
            {
                foreach (TextAsset asset in objects)
                {
                    // An ArgumentException from one asset is logged with that asset's name, and
                    // the loop goes on with the next asset.
                    try
                    {
                        strings.AddRange<string, string>(LoadStrings(asset.text));
                    }
                    catch (System.ArgumentException ex)
                    {
                        Debug.Log(ex.Message);
                        Debug.LogError("exception in asset: " + asset.name);
                    }
                }
            }
            catch (System.ArgumentException ex)
            {
                Debug.LogError(ex.Message);
                Debug.LogError(ex.ParamName);

                if(ex.Data != null)
                {
                    foreach(object obj in ex.Data)
                    {
                        Debug.LogError(obj.ToString());
                    }
                }
            }

            return strings;
        }

        static Dictionary<string, string> LoadStrings(string xml)
        {
            XDocument xDocument = XDocument.Parse(xml);
            Dictionary<string, string> strings = new Dictionary<string, string>();
            string language = UserSettings.instance.language;
            foreach (XElement element in xDocument.Element("strings").Elements("string"))
            {
                // Each string element needs a key attribute and one named after the current
                // language; an entry missing either is logged and skipped.
                XAttribute keyAttribute = element.Attribute("key");
                XAttribute valAttribute = element.Attribute(language);
                if (keyAttribute == null || valAttribute == null)
                {
                    Debug.LogError("MISSING STRING ATTRIBUTE, LANGUAGE = " + language);
                    continue;
                }
                string key = keyAttribute.Value;
                string val = valAttribute.Value;

                // Within one asset the first value for a key wins, and later duplicates are only
                // logged.
                if (!strings.ContainsKey(key))
                {
                    strings.Add(key, val);
                }
                else
                {
                    Debug.LogError("DUPLICATE STRING KEY = "+ key);
                }
            }

            return strings;
        }

        public string String(string key)
        {
            // Unknown keys come back unchanged, so a missing entry shows its key instead of
            // throwing; for example, String("x") returns "x" when x is absent.
            if (m_Strings.ContainsKey(key)) 
            {
                return m_Strings[key];
            }

            return key; 
        }
    }
}
