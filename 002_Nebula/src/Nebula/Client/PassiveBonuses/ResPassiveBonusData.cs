using Nebula.Client.Res;
using Nebula.Resources;

namespace Nebula.Client.PassiveBonuses
{
    /// <summary>
    /// The definition of a passive bonus. Element &lt;bonus type="" element="" elements_per_tier=""
    /// time_per_tier="" value_per_tier=""/&gt; of DataClient/passive_bonuses.xml: learning tier n
    /// takes n times elements_per_tier of the nebula element, each tier takes time_per_tier
    /// seconds and adds value_per_tier (a fraction).
    /// </summary>
    public class ResPassiveBonusData
    {
        private readonly int mElementsPerTier;

        public ResPassiveBonusData(sXElement e)
        {
            type = ResXml.Int(e, "type");
            nebulaElementID = e.GetString("element");
            mElementsPerTier = ResXml.Int(e, "elements_per_tier");
            timeToSingleTier = ResXml.Float(e, "time_per_tier");
            valueForTier = ResXml.Float(e, "value_per_tier");
        }

        public int type { get; private set; }
        public string nebulaElementID { get; private set; }
        public float timeToSingleTier { get; private set; }
        public float valueForTier { get; private set; }

        /// <summary>The count of nebula elements learning the tier takes.</summary>
        public int CountElementsForTier(int tier)
        {
            return mElementsPerTier * tier;
        }
    }
}
