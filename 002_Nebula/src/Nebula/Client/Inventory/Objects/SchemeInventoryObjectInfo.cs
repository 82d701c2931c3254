using System.Collections;
using System.Collections.Generic;
using Common;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client.Inventory.Objects
{
    /// <summary>
    /// A scheme (blueprint) from which a module is crafted at the station. Keys: those of
    /// InventoryObjectInfo and "level" (int), "workshop" (Workshop), "set" (set id, empty when
    /// none), "craft_materials" (table material id -> count needed).
    /// </summary>
    public class SchemeInventoryObjectInfo : InventoryObjectInfo
    {
        public SchemeInventoryObjectInfo(Hashtable info) : base(info)
        {
            Level = info.GetValue<int>("level", 0);
            Workshop = (Workshop)info.GetValue<byte>("workshop", 0);
            set = info.GetValue<string>("set", string.Empty);
            CraftMaterials = new Dictionary<string, int>();
            var materials = info["craft_materials"] as Hashtable;
            if (materials != null)
            {
                foreach (DictionaryEntry entry in materials)
                {
                    CraftMaterials[entry.Key.ToString()] = materials.GetValue<int>(entry.Key, 0);
                }
            }
        }

        public int Level { get; private set; }

        public Workshop Workshop { get; private set; }

        public string set { get; private set; }

        public Dictionary<string, int> CraftMaterials { get; private set; }
    }
}
