using System.Collections.Generic;
using Nebula.Resources;

namespace Nebula.Client.PassiveBonuses
{
    /// <summary>
    /// The passive bonus definitions, from DataClient/passive_bonuses.xml (&lt;passive_bonuses&gt;
    /// of &lt;bonus&gt;, see ResPassiveBonusData).
    /// </summary>
    public class ResPassiveBonuses
    {
        public ResPassiveBonuses(sXElement root)
        {
            bonuses = new List<ResPassiveBonusData>();
            foreach (var e in root.GetElements("bonus"))
            {
                bonuses.Add(new ResPassiveBonusData(e));
            }
        }

        public List<ResPassiveBonusData> bonuses { get; private set; }
    }
}
