using System.Collections.Generic;
using Nebula.Client.Help;
using Nebula.Client.Inaps;
using Nebula.Resources;
using UnityEngine;

namespace Nebula.Client.Res
{
    /// <summary>
    /// The game data tables (NRes.raw), each read on first use from its XML file under
    /// Resources/DataClient (the file of each table is named in its class). A table whose file is
    /// absent is empty, and its lookups find nothing.
    /// </summary>
    public class RawResources
    {
        private ResLeveling mLeveling;
        private ResLocations mLocations;
        private ResWorkshopStats mWorkshopStats;
        private ResSubZoneCollection mSubZones;
        private ResSkillLeveling mSkillLeveling;
        private ResNebulaElements mNebulaElements;
        private ResInaps mInaps;
        private ResFractions mFractions;
        private ResBankPrices mBankPrices;
        private ResAsteroids mAsteroids;
        private ResSchemes mSchemes;
        private ResHelp mHelp;
        private ResTips mTips;
        private Nebula.Client.PassiveBonuses.ResPassiveBonuses mPassiveBonuses;
        private Dictionary<int, ResSkillData> mSkills;
        private Dictionary<string, ResMaterialData> mMaterials;
        private Dictionary<string, ResZoneInfo> mZones;
        private Dictionary<string, ResWeaponTemplate> mWeapons;
        private Dictionary<string, ResSetData> mSets;
        private Dictionary<string, string> mSetNames;

        public ResLeveling Leveling
        {
            get { return mLeveling ?? (mLeveling = new ResLeveling(ResXml.Root("leveling"))); }
        }

        public ResLocations locations
        {
            get { return mLocations ?? (mLocations = new ResLocations(ResXml.Root("locations"))); }
        }

        public ResWorkshopStats workshopStats
        {
            get { return mWorkshopStats ?? (mWorkshopStats = new ResWorkshopStats(ResXml.Root("workshop_stats"))); }
        }

        public ResSubZoneCollection subZoneCollection
        {
            get { return mSubZones ?? (mSubZones = new ResSubZoneCollection(ResXml.Root("subzones"))); }
        }

        public ResSkillLeveling skillLeveling
        {
            get { return mSkillLeveling ?? (mSkillLeveling = new ResSkillLeveling(ResXml.Root("skill_leveling"))); }
        }

        public ResNebulaElements nebulaElements
        {
            get { return mNebulaElements ?? (mNebulaElements = new ResNebulaElements(ResXml.Root("nebula_elements"))); }
        }

        public ResInaps inaps
        {
            get { return mInaps ?? (mInaps = new ResInaps(ResXml.Root("inaps"))); }
        }

        public ResFractions fractions
        {
            get { return mFractions ?? (mFractions = new ResFractions(ResXml.Root("fractions"))); }
        }

        public ResBankPrices bankPrices
        {
            get { return mBankPrices ?? (mBankPrices = new ResBankPrices(ResXml.Root("bank_prices"))); }
        }

        public ResAsteroids asteroids
        {
            get { return mAsteroids ?? (mAsteroids = new ResAsteroids(ResXml.Root("asteroids"))); }
        }

        public ResSchemes Schemes
        {
            get { return mSchemes ?? (mSchemes = new ResSchemes(ResXml.Root("schemes"))); }
        }

        public ResHelp help
        {
            get { return mHelp ?? (mHelp = new ResHelp(ResXml.Root("help"))); }
        }

        public ResTips tips
        {
            get { return mTips ?? (mTips = new ResTips(ResXml.Root("tips"))); }
        }

        public Nebula.Client.PassiveBonuses.ResPassiveBonuses passiveBonuses
        {
            get { return mPassiveBonuses ?? (mPassiveBonuses = new Nebula.Client.PassiveBonuses.ResPassiveBonuses(ResXml.Root("passive_bonuses"))); }
        }

        /// <summary>The star system of the id; null when unknown.</summary>
        public Location GetLocation(string id)
        {
            return locations.GetLocation(id);
        }

        /// <summary>
        /// The skill of the id, from DataClient/skills.xml (&lt;skills&gt; of &lt;skill&gt;, see
        /// ResSkillData); null when unknown.
        /// </summary>
        public ResSkillData SkillData(int id)
        {
            if (mSkills == null)
            {
                mSkills = new Dictionary<int, ResSkillData>();
                foreach (var e in ResXml.Root("skills").GetElements("skill"))
                {
                    var skill = new ResSkillData(e);
                    mSkills[skill.id] = skill;
                }
            }
            ResSkillData data;
            return mSkills.TryGetValue(id, out data) ? data : null;
        }

        /// <summary>
        /// The material of the id, from DataClient/materials.xml (&lt;materials&gt; of
        /// &lt;material&gt;); null when unknown.
        /// </summary>
        public ResMaterialData OreData(string id)
        {
            if (mMaterials == null)
            {
                mMaterials = new Dictionary<string, ResMaterialData>();
                foreach (var e in ResXml.Root("materials").GetElements("material"))
                {
                    var material = new ResMaterialData(e);
                    mMaterials[material.Id] = material;
                }
            }
            return Find(mMaterials, id);
        }

        /// <summary>
        /// The zone of the id, from DataClient/zones.xml (&lt;zones&gt; of &lt;zone&gt;); null
        /// when unknown.
        /// </summary>
        public ResZoneInfo ZoneForId(string id)
        {
            if (mZones == null)
            {
                mZones = new Dictionary<string, ResZoneInfo>();
                foreach (var e in ResXml.Root("zones").GetElements("zone"))
                {
                    var zone = new ResZoneInfo(e);
                    mZones[zone.Id] = zone;
                }
            }
            return Find(mZones, id);
        }

        /// <summary>
        /// The weapon template of the id, from DataClient/weapons.xml (&lt;weapons&gt; of
        /// &lt;weapon&gt;); null when unknown.
        /// </summary>
        public ResWeaponTemplate Weapon(string id)
        {
            if (mWeapons == null)
            {
                mWeapons = new Dictionary<string, ResWeaponTemplate>();
                foreach (var e in ResXml.Root("weapons").GetElements("weapon"))
                {
                    var weapon = new ResWeaponTemplate(e);
                    mWeapons[weapon.Id] = weapon;
                }
            }
            return Find(mWeapons, id);
        }

        /// <summary>
        /// The module set of the id, from DataClient/sets.xml (&lt;sets&gt; of &lt;set&gt;) with
        /// its name from the set names; null when unknown.
        /// </summary>
        public ResSetData SetData(string id)
        {
            if (mSets == null)
            {
                if (mSetNames == null)
                {
                    LoadStrings();
                }
                mSets = new Dictionary<string, ResSetData>();
                foreach (var e in ResXml.Root("sets").GetElements("set"))
                {
                    string setId = e.GetString("id");
                    string name;
                    mSets[setId] = new ResSetData(e, mSetNames.TryGetValue(setId, out name) ? name : setId);
                }
            }
            return Find(mSets, id);
        }

        /// <summary>
        /// Reads the names of the module sets again (DataClient/set_names.xml, &lt;set_names&gt; of
        /// &lt;set id="" name=""/&gt;), as after a change of language; the sets take the new names
        /// on their next use.
        /// </summary>
        public void LoadStrings()
        {
            var asset = UnityEngine.Resources.Load<TextAsset>("DataClient/set_names");
            mSetNames = asset != null ? ModulesSetNames.LoadModulesSetNames(asset.text) : new Dictionary<string, string>();
            mSets = null;
        }

        private static T Find<T>(Dictionary<string, T> table, string id) where T : class
        {
            T value;
            return id != null && table.TryGetValue(id, out value) ? value : null;
        }
    }
}
