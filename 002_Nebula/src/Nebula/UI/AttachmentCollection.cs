/*
 * Keeps the items attached to a mail being written as item/count pairs in insertion order. Items
 * are identified by their object id, not by reference, and AddItem skips ids already present, so
 * each id has at most one entry.
 */
namespace Nebula.UI
{
    using System;
    using System.Collections.Generic;
    using Client.Inventory;

    public class AttachmentCollection
    {
        readonly List<KeyValuePair<ClientInventoryItem, Int32>> mItems = new List<KeyValuePair<ClientInventoryItem, int>>();

        public bool HasItem(ClientInventoryItem item)
        {
            return mItems.FindIndex(i => i.Key.Object.Id == item.Object.Id) >= 0;
        }

        public void AddItem(ClientInventoryItem item, int count)
        {
            if (HasItem(item))
                return;
            mItems.Add(new KeyValuePair<ClientInventoryItem, int>(item, count));
        }

        public void RemoveItem(ClientInventoryItem item)
        {
            var index = mItems.FindIndex(it => it.Key.Object.Id == item.Object.Id);
            if (index >= 0)
                mItems.RemoveAt(index);
        }

        public void Clear()
        {
            mItems.Clear();
        }

        /// <summary>
        /// Returns the stored count for the first entry with this object id, or 0 when none
        /// matches.
        /// </summary>
        public Int32 GetCount(string id)
        {
            var index = mItems.FindIndex(i => i.Key.Object.Id == id);
            if (index >= 0)
            {
                return mItems[index].Value;
            }
            return 0;
        }
    }
}
