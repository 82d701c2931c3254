namespace Nebula.Client.Inventory
{
    /// <summary>
    /// Reading an inventory object's kind as another enum of the same numbers, e.g.
    /// obj.Type&lt;InventoryObjectType&gt;().
    /// </summary>
    public static class InventoryObjectInfoExtensions
    {
        public static T Type<T>(this IInventoryObjectInfo obj) where T : struct
        {
            return (T)System.Enum.ToObject(typeof(T), (byte)obj.Type);
        }
    }
}
