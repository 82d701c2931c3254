namespace Nebula.Mmo.Games
{
    /// <summary>
    /// Events the game server pushes; Generic carries a CustomEventCode in its SubCode parameter,
    /// ItemProperties an object's components and properties.
    /// </summary>
    public enum GameServerEventCode : byte
    {
        Generic = 1,
        Heal,
        InventoryUpdated,
        ItemProperties
    }
}
