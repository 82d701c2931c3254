namespace Nebula.Mmo.Games
{
    /// <summary>
    /// Why the player enters a workshop (station); the server gets it with the EnterWorkshop request.
    /// </summary>
    public enum WorkshopStrategyType : byte
    {
        Defense
    }
}
