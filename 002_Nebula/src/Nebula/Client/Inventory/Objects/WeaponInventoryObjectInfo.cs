/*
 * Builds a ship weapon's client view from the server's table, adding level, workshop, template,
 * damage, optimal distance and crit chance to the base fields; each missing key falls back to zero
 * or an empty string.
 */
using Common;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client.Inventory.Objects
{
    /// <summary>
    /// A ship weapon. Keys: those of InventoryObjectInfo and "level" (int), "workshop" (Workshop),
    /// "template" (weapon template id), "damage", "optimal_distance", "crit_chance" (float).
    /// </summary>
    public class WeaponInventoryObjectInfo : InventoryObjectInfo
    {
        /// <summary>
        /// The base constructor reads id, type, color and binded from the same table before these
        /// fields.
        /// </summary>
        public WeaponInventoryObjectInfo(Hashtable info) : base(info)
        {
            Level = info.GetValue<int>("level", 0);
            // Read as a byte and cast, so a missing key gives the Workshop member numbered 0.
            workshop = (Workshop)info.GetValue<byte>("workshop", 0);
            Template = info.GetValue<string>("template", string.Empty);
            damage = info.GetValue<float>("damage", 0f);
            OptimalDistance = info.GetValue<float>("optimal_distance", 0f);
            baseCritChance = info.GetValue<float>("crit_chance", 0f);
        }

        public int Level { get; private set; }

        public Workshop workshop { get; private set; }

        public string Template { get; private set; }

        public float damage { get; private set; }

        public float OptimalDistance { get; private set; }

        public float baseCritChance { get; private set; }
    }
}
