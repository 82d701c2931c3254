namespace Nebula.Client.Inventory
{
    /// <summary>
    /// One stack of an inventory: the object and how many of it are held.
    /// </summary>
    public class ClientInventoryItem
    {
        public ClientInventoryItem(IInventoryObjectInfo obj, int count)
        {
            Object = obj;
            Count = count;
        }

        public IInventoryObjectInfo Object { get; private set; }

        public int Count { get; private set; }
    }
}
