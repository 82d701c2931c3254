using System.Collections.Generic;
using Common;
using Nebula.Resources;

namespace Nebula.Client.Res
{
    /// <summary>
    /// A workshop's module skills by slot. Element &lt;workshop id="H_Star"&gt; of &lt;module&gt;
    /// (see ResModuleSkills).
    /// </summary>
    public class ResWorkshopSkills
    {
        private readonly Dictionary<ShipModelSlotType, ResModuleSkills> mModules = new Dictionary<ShipModelSlotType, ResModuleSkills>();

        public ResWorkshopSkills(sXElement e)
        {
            workshop = ResXml.Enum<Workshop>(e, "id");
            foreach (var module in e.GetElements("module"))
            {
                var skills = new ResModuleSkills(module);
                mModules[skills.slotType] = skills;
            }
        }

        public Workshop workshop { get; private set; }

        /// <summary>The skills of the slot's module; null when the table has none.</summary>
        public ResModuleSkills GetModuleSkills(ShipModelSlotType slotType)
        {
            ResModuleSkills skills;
            return mModules.TryGetValue(slotType, out skills) ? skills : null;
        }
    }
}
