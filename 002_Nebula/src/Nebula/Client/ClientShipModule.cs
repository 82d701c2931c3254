using Common;
using Nebula.Client.Inventory.Objects;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client
{
    /// <summary>
    /// A ship module, fitted or held. Keys: those of InventoryObjectInfo and "slot" (the
    /// ShipModelSlotType it fits), "level", "workshop", "template" (model prefab), "set" (set name,
    /// empty when none), "skill" (skill id, 0 when none), "hold" (int), and the floats "hp",
    /// "speed", "resist", "crit_chance", "crit_damage", "damage_bonus", "energy_bonus",
    /// "speed_bonus", "hold_bonus".
    /// </summary>
    public class ClientShipModule : InventoryObjectInfo
    {
        public ClientShipModule(Hashtable info) : base(info)
        {
            type = (ShipModelSlotType)info.GetValue<byte>("slot", 0);
            level = info.GetValue<int>("level", 0);
            workshop = (Workshop)info.GetValue<byte>("workshop", 0);
            templateId = info.GetValue<string>("template", string.Empty);
            set = info.GetValue<string>("set", string.Empty);
            skill = info.GetValue<int>("skill", 0);
            hold = info.GetValue<int>("hold", 0);
            hp = info.GetValue<float>("hp", 0f);
            speed = info.GetValue<float>("speed", 0f);
            resist = info.GetValue<float>("resist", 0f);
            critChance = info.GetValue<float>("crit_chance", 0f);
            critDamage = info.GetValue<float>("crit_damage", 0f);
            damageBonus = info.GetValue<float>("damage_bonus", 0f);
            energyBonus = info.GetValue<float>("energy_bonus", 0f);
            speedBonus = info.GetValue<float>("speed_bonus", 0f);
            holdBonus = info.GetValue<float>("hold_bonus", 0f);
        }

        /// <summary>The slot the module fits.</summary>
        public ShipModelSlotType type { get; private set; }
        public int level { get; private set; }
        public Workshop workshop { get; private set; }
        public string templateId { get; private set; }
        public string set { get; private set; }
        public int skill { get; private set; }
        public int hold { get; private set; }
        public float hp { get; private set; }
        public float speed { get; private set; }
        public float resist { get; private set; }
        public float critChance { get; private set; }
        public float critDamage { get; private set; }
        public float damageBonus { get; private set; }
        public float energyBonus { get; private set; }
        public float speedBonus { get; private set; }
        public float holdBonus { get; private set; }

        public bool HasSkill
        {
            get { return skill != 0; }
        }

        public bool IsBelongToSet
        {
            get { return !string.IsNullOrEmpty(set); }
        }
    }
}
