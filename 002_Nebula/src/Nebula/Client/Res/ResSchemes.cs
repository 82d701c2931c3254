/*
 * Maps each workshop to the ResSchemeData of a "scheme" child of the root; TryGetScheme reads it
 * back.
 */
using System.Collections.Generic;
using Common;
using Nebula.Resources;

namespace Nebula.Client.Res
{
    /// <summary>
    /// The workshops' schemes, from DataClient/schemes.xml (&lt;schemes&gt; of &lt;scheme&gt;,
    /// see ResSchemeData).
    /// </summary>
    public class ResSchemes
    {
        private readonly Dictionary<Workshop, ResSchemeData> mSchemes = new Dictionary<Workshop, ResSchemeData>();

        public ResSchemes(sXElement root)
        {
            foreach (var e in root.GetElements("scheme"))
            {
                var data = new ResSchemeData(e);
                // A later scheme of the same workshop replaces an earlier one; an unparsable
                // workshop attribute becomes the enum default key.
                mSchemes[data.Workshop] = data;
            }
        }

        public bool TryGetScheme(Workshop workshop, out ResSchemeData data)
        {
            return mSchemes.TryGetValue(workshop, out data);
        }
    }
}
