/*
 * Turns each Workshop value into display text. A fixed table maps the value to its string key, and
 * a sub-cache keyed by Workshop fetches the text from the shared string cache. Get is the only
 * lookup path, and it trims the result. Clear passes through to the sub-cache.
 */
using Common;
using System.Collections.Generic;

namespace Nebula.Resources
{
    public class WorkshopStringsObject
    {
        //##################################################################################//
        private readonly StringSubCache<Workshop> m_WorkshopStrings;

		//##################################################################################//
		private readonly Dictionary<Workshop, string> workshopNameKeys = new Dictionary<Workshop, string>()
		{
			{ Workshop.darthtribe, "WORKSHOP_DARTHTRIBE" },
			{ Workshop.redeye, "WORKSHOP_REDEYE" },
			{ Workshop.equilibrium, "WORKSHOP_EQUILIBRIUM" },
			{ Workshop.bigbang, "WORKSHOP_BIGBANG" },
			{ Workshop.rakhgals, "WORKSHOP_RAKHGALS" },
			{ Workshop.phelpars, "WORKSHOP_PHELPARS" },
			{ Workshop.zoards, "WORKSHOP_ZOARDS" },
			{ Workshop.lerjees, "WORKSHOP_LERJEES" },
			{ Workshop.yshuar, "WORKSHOP_YSHUAR" },
			{ Workshop.krolro, "WORKSHOP_KROLRO" },
			{ Workshop.arlen, "WORKSHOP_ARLEN" },
			{ Workshop.dyneira, "WORKSHOP_DYNEIRA" },
			{ Workshop.H_Star, "WORKSHOP_H_STAR" },
			{ Workshop.H_Ion, "WORKSHOP_H_ION" },
			{ Workshop.H_Tunder, "WORKSHOP_H_TUNDER" },
			{ Workshop.H_Fire, "WORKSHOP_H_FIRE" },
			{ Workshop.B_LightningMaster, "WORKSHOP_B_LIGHTNINGMASTER" },
			{ Workshop.B_GroundEngineer, "WORKSHOP_B_GROUNDENGINEER" },
			{ Workshop.B_EthernetEng, "WORKSHOP_B_ETHERNETENG" },
			{ Workshop.C_WaveLaser, "WORKSHOP_C_WAVELASER" },
			{ Workshop.C_ShadowLaser, "WORKSHOP_C_SHADOWLASER" },
			{ Workshop.C_GravityLaser, "WORKSHOP_C_GRAVITYLASER" },
			{ Workshop.C_LaserEmpire, "WORKSHOP_C_LASEREMPIRE" },
		};

        //##################################################################################//
        public WorkshopStringsObject(IStringCache cache)
        {
            // The sub-cache wraps whichever cache the caller supplies, so every instance built
            // over the same cache reads from the same source.
            m_WorkshopStrings = new StringSubCache<Workshop>(cache);
        }

        //##################################################################################//
        public void Clear()
        {
            m_WorkshopStrings.Clear();
        }

        //##################################################################################//
        public string Get(Workshop workshop)
        {
            // The dictionary indexer throws KeyNotFoundException for any Workshop value missing
            // from the table, so a new enum member needs an entry there. Trim is applied to the
            // returned text on every call, cached or not.
            return m_WorkshopStrings.String(workshop, workshopNameKeys[workshop]).Trim();
        }

    }
}
