using System.Collections.Generic;
using Common;
using Nebula.Resources;

namespace Nebula.Client.Res
{
    /// <summary>
    /// Which skill each workshop's modules get at each level, from DataClient/skill_leveling.xml
    /// (&lt;skill_leveling&gt; of &lt;workshop&gt;, see ResWorkshopSkills).
    /// </summary>
    public class ResSkillLeveling
    {
        private readonly Dictionary<Workshop, ResWorkshopSkills> mWorkshops = new Dictionary<Workshop, ResWorkshopSkills>();

        public ResSkillLeveling(sXElement root)
        {
            foreach (var e in root.GetElements("workshop"))
            {
                var skills = new ResWorkshopSkills(e);
                mWorkshops[skills.workshop] = skills;
            }
        }

        /// <summary>The workshop's skills; null when the table has none.</summary>
        public ResWorkshopSkills GetSkills(Workshop workshop)
        {
            ResWorkshopSkills skills;
            return mWorkshops.TryGetValue(workshop, out skills) ? skills : null;
        }
    }
}
