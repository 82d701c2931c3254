using System.Collections.Generic;
using Common;
using Nebula.Client.Inventory;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client
{
    /// <summary>
    /// The modules fitted on the player's ship, one slot per slot type: cb (CORE), cm (MID),
    /// df (OUTER), dm (EDGE), es (O1). Keys: the slot names "cb", "cm", "df", "dm", "es", each the
    /// fitted module's table (see InventoryObjectInfoFactory); a missing key is an empty slot.
    /// </summary>
    public class ClientShipModel
    {
        private readonly List<ClientShipModelSlot> mSlots = new List<ClientShipModelSlot>();

        public ClientShipModel()
        {
            cb = AddSlot(ShipModelSlotType.CORE);
            cm = AddSlot(ShipModelSlotType.MID);
            df = AddSlot(ShipModelSlotType.OUTER);
            dm = AddSlot(ShipModelSlotType.EDGE);
            es = AddSlot(ShipModelSlotType.O1);
        }

        public ClientShipModelSlot cb { get; private set; }
        public ClientShipModelSlot cm { get; private set; }
        public ClientShipModelSlot df { get; private set; }
        public ClientShipModelSlot dm { get; private set; }
        public ClientShipModelSlot es { get; private set; }

        public List<ClientShipModelSlot> slots
        {
            get { return mSlots; }
        }

        public ClientShipModelSlot Slot(ShipModelSlotType type)
        {
            return mSlots.Find(s => s.type == type);
        }

        /// <summary>
        /// The module fitted in the slot of the type; null for an empty slot.
        /// </summary>
        public ClientShipModule Module(ShipModelSlotType type)
        {
            return Slot(type).Module;
        }

        /// <summary>
        /// The model prefab of each fitted module by slot type (the module template id); the
        /// hangar builds the ship from it.
        /// </summary>
        public Dictionary<ShipModelSlotType, string> SlotPrefabs()
        {
            var result = new Dictionary<ShipModelSlotType, string>();
            foreach (var slot in mSlots)
            {
                if (slot.HasModule)
                {
                    result[slot.type] = slot.Module.templateId;
                }
            }
            return result;
        }

        public void ParseInfo(Hashtable info)
        {
            SetModule(cb, info["cb"]);
            SetModule(cm, info["cm"]);
            SetModule(df, info["df"]);
            SetModule(dm, info["dm"]);
            SetModule(es, info["es"]);
        }

        private ClientShipModelSlot AddSlot(ShipModelSlotType type)
        {
            var slot = new ClientShipModelSlot(type);
            mSlots.Add(slot);
            return slot;
        }

        private static void SetModule(ClientShipModelSlot slot, object moduleInfo)
        {
            slot.Module = InventoryObjectInfoFactory.Get(moduleInfo as Hashtable) as ClientShipModule;
        }
    }
}
