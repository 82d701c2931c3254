using System.Collections.Generic;
using Common;
using Nebula.Client.Inventory.Objects;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client.Inventory
{
    /// <summary>
    /// Builds inventory objects from the server's tables, choosing the class by the "type" key
    /// (see InventoryObjectInfo for the keys every object has). A stack of objects is the table
    /// { "info": object table, "count": int }.
    /// </summary>
    public static class InventoryObjectInfoFactory
    {
        /// <summary>
        /// The object described by the table; null for a missing table or one without a type.
        /// </summary>
        public static IInventoryObjectInfo Get(Hashtable info)
        {
            if (info == null || !info.ContainsKey("type"))
            {
                return null;
            }
            switch ((InventoryObjectType)info.GetValue<byte>("type", 0))
            {
                case InventoryObjectType.Weapon: return new WeaponInventoryObjectInfo(info);
                case InventoryObjectType.Module: return new ClientShipModule(info);
                case InventoryObjectType.Scheme: return new SchemeInventoryObjectInfo(info);
                case InventoryObjectType.NebulaElement: return new NebulaElementObjectInfo(info);
                case InventoryObjectType.Outpost: return new OutpostInventoryObjectInfo(info);
                case InventoryObjectType.Fortification: return new FortificationInventoryObjectInfo(info);
                case InventoryObjectType.Turret: return new TurretInventoryObjectInfo(info);
                case InventoryObjectType.MiningStationBlueprint: return new MiningStationInventoryObjectInfo(info);
                case InventoryObjectType.FortRank: return new FortUpgradeInventoryObjectInfo(info);
                case InventoryObjectType.OutRank: return new OutpostUpgradeInventoryObjectInfo(info);
                case InventoryObjectType.PersonalBeacon: return new PersonalBeaconInventoryObjectInfo(info);
                case InventoryObjectType.RepairKit: return new RepairKitInventoryObjectInfo(info);
                case InventoryObjectType.RepairPatch: return new RepairPatchInventoryObjectInfo(info);
                default: return new InventoryObjectInfo(info);
            }
        }

        /// <summary>
        /// The stack described by a stack table; null when its object cannot be built.
        /// </summary>
        public static ClientInventoryItem GetItem(Hashtable stack)
        {
            var obj = Get(stack["info"] as Hashtable);
            return obj == null ? null : new ClientInventoryItem(obj, stack.GetValue<int>("count", 1));
        }

        /// <summary>
        /// The stacks of a container's content (an array of stack tables); entries that are not
        /// stacks are skipped.
        /// </summary>
        public static List<ClientInventoryItem> GetContentList(object[] content)
        {
            var result = new List<ClientInventoryItem>();
            foreach (var entry in content)
            {
                var stack = entry as Hashtable;
                var item = stack == null ? null : GetItem(stack);
                if (item != null)
                {
                    result.Add(item);
                }
            }
            return result;
        }
    }
}
