using System.Collections.Generic;
using Common;
using Nebula.Resources;

namespace Nebula.Client.Res
{
    /// <summary>
    /// The workshops' stats, from DataClient/workshop_stats.xml (&lt;workshop_stats&gt; of
    /// &lt;workshop&gt;, see WorkshopStatData).
    /// </summary>
    public class ResWorkshopStats
    {
        private readonly Dictionary<Workshop, WorkshopStatData> mStats = new Dictionary<Workshop, WorkshopStatData>();

        public ResWorkshopStats(sXElement root)
        {
            foreach (var e in root.GetElements("workshop"))
            {
                var stat = new WorkshopStatData(e);
                mStats[stat.workshop] = stat;
            }
        }

        /// <summary>The workshop's stats; null when the table has none.</summary>
        public WorkshopStatData GetStat(Workshop workshop)
        {
            WorkshopStatData stat;
            return mStats.TryGetValue(workshop, out stat) ? stat : null;
        }
    }
}
