using System.Collections.Generic;
using Nebula.Client.Inventory;

namespace Nebula.Client
{
    /// <summary>
    /// The container object (e.g. a chest) whose content the player looks at: its id, item type
    /// and the objects in it.
    /// </summary>
    public class ClientCurrentObjectContainer
    {
        private readonly List<IInventoryObjectInfo> mItems = new List<IInventoryObjectInfo>();

        public string Id { get; private set; } = string.Empty;
        public byte Type { get; private set; }

        public List<IInventoryObjectInfo> Items
        {
            get { return mItems; }
        }

        public void Reset()
        {
            Id = string.Empty;
            Type = 0;
            mItems.Clear();
        }

        public void SetContainer(string id, byte type, List<IInventoryObjectInfo> items)
        {
            Id = id;
            Type = type;
            mItems.Clear();
            mItems.AddRange(items);
        }
    }
}
