using System.Collections.Generic;
using Common;
using Nebula.Resources;

namespace Nebula.Client.Res
{
    /// <summary>
    /// The relations between fractions, from DataClient/fractions.xml (&lt;fractions&gt; of
    /// &lt;fraction&gt;, see ResFractionData).
    /// </summary>
    public class ResFractions
    {
        private readonly Dictionary<FractionType, ResFractionData> mFractions = new Dictionary<FractionType, ResFractionData>();

        public ResFractions(sXElement root)
        {
            foreach (var e in root.GetElements("fraction"))
            {
                var data = new ResFractionData(e);
                mFractions[data.type] = data;
            }
        }

        /// <summary>
        /// The relations of the fraction; one that is neutral to all when the table has none.
        /// </summary>
        public ResFractionData RelationFor(FractionType type)
        {
            ResFractionData data;
            return mFractions.TryGetValue(type, out data) ? data : new ResFractionData(type);
        }
    }
}
