namespace Nebula.Client.Inventory
{
    /// <summary>
    /// An inventory object usable only by one race (outposts, fortifications, turrets, mining
    /// stations); race is the Common.Race number.
    /// </summary>
    public interface IRaceableInventoryObject
    {
        int race { get; }
    }
}
