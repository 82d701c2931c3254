/*
 * Parses XML text whose set_names element holds set entries and returns a map from each entry's id
 * to its name.
 */
using System.Collections.Generic;

namespace Nebula.Resources {
    public static class ModulesSetNames {
        public static Dictionary<string, string> LoadModulesSetNames(string text) {
            sXDocument doc = new sXDocument();
            doc.ParseXml(text);

            Dictionary<string, string> namesMap = new Dictionary<string, string>();

            foreach (sXElement element in doc.GetElement("set_names").GetElements("set")) {
                // A repeated id makes Dictionary.Add throw ArgumentException, which ends the whole
                // load.
                namesMap.Add(element.GetString("id"), element.GetString("name"));
            }

            return namesMap;
        }

    }
}
