using System.Collections.Generic;
using Common;
using Nebula.Resources;

namespace Nebula.Client.Res
{
    /// <summary>
    /// The skills a workshop's module of one slot gets by level. Element &lt;module slot="CORE"&gt;
    /// of &lt;skill level="5" id="0x000000FF"/&gt;.
    /// </summary>
    public class ResModuleSkills
    {
        private readonly Dictionary<int, int> mSkills = new Dictionary<int, int>();

        public ResModuleSkills(sXElement e)
        {
            slotType = ResXml.Enum<ShipModelSlotType>(e, "slot");
            foreach (var skill in e.GetElements("skill"))
            {
                mSkills[ResXml.Int(skill, "level")] = ResXml.Int(skill, "id");
            }
        }

        public ShipModelSlotType slotType { get; private set; }

        /// <summary>The skill id of the level; -1 when the level has none.</summary>
        public int GetSkill(int level)
        {
            int id;
            return mSkills.TryGetValue(level, out id) ? id : -1;
        }
    }
}
