using Nebula.Client.Inventory;

namespace Nebula.Resources
{
    /// <summary>
    /// Builds the description of an inventory item from its object type: the string key
    /// ITEM_DESC_{type}.
    /// </summary>
    public class InventoryItemDescriptionResolver
    {
        private readonly StringSubCache<string> mSubCache;

        public InventoryItemDescriptionResolver(IStringCache globalCache)
        {
            mSubCache = new StringSubCache<string>(globalCache);
        }

        public void Clear()
        {
            mSubCache.Clear();
        }

        public string Resolve(ClientInventoryItem item)
        {
            string key = "ITEM_DESC_" + item.Object.Type.ToString().ToUpperInvariant();
            return mSubCache.String(key, key);
        }
    }
}
