using System.Collections.Generic;
using Common;
using Nebula.Client.Inventory;

namespace Nebula.Mmo.Items
{
    /// <summary>
    /// An asteroid: a world object the player collects ore from, so an inventory source whose
    /// content the server sends when it is opened.
    /// </summary>
    public class AsteroidItem : Item, IInventoryItemsSource
    {
        private List<ClientInventoryItem> mItems = new List<ClientInventoryItem>();

        public AsteroidItem(string id, byte type, Games.NetworkGame game, string name, object[] inComponents, float size, int subZone)
            : base(id, type, game, name, inComponents, size, subZone)
        {
        }

        public List<ClientInventoryItem> Items
        {
            get { return mItems; }
        }

        public ItemType SourceType
        {
            get { return ItemType.asteroid; }
        }

        public void SetItems(List<ClientInventoryItem> items)
        {
            mItems = items;
        }

        public bool RemoveItem(string itemId)
        {
            return mItems.RemoveAll(it => it.Object.Id == itemId) > 0;
        }

        string IInventoryItemsSource.Id
        {
            get { return Id; }
        }
    }
}
