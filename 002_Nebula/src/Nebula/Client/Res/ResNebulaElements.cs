/*
 * Turns each "element" child of the table root into NebulaElementData and keeps it by its id, a
 * later duplicate id replacing the earlier one; TryGetData answers lookups from that map.
 */
using System.Collections.Generic;
using Nebula.Resources;

namespace Nebula.Client.Res
{
    /// <summary>
    /// The nebula elements by id, from DataClient/nebula_elements.xml (&lt;nebula_elements&gt; of
    /// &lt;element&gt;, see NebulaElementData).
    /// </summary>
    public class ResNebulaElements
    {
        private readonly Dictionary<string, NebulaElementData> mElements = new Dictionary<string, NebulaElementData>();

        public ResNebulaElements(sXElement root)
        {
            foreach (var e in root.GetElements("element"))
            {
                var data = new NebulaElementData(e);
                mElements[data.id] = data;
            }
        }

        public bool TryGetData(string id, out NebulaElementData data)
        {
            // Set before the check so that a null id, which skips TryGetValue, still leaves data
            // null beside the false result.
            data = null;
            return id != null && mElements.TryGetValue(id, out data);
        }
    }
}
