namespace Nebula
{
    /// <summary>
    /// States of the game connections; each game runs the strategy of its current state.
    /// </summary>
    public enum GameState
    {
        MasterConnected,
        MasterDisconnected,
        LoginConnected,
        LoginDisconnected,
        SelectCharacterConnected,
        SelectCharacterDisconnected,
        NebulaGameConnected,
        NebulaGameDisconnected,
        NebulaGameWorldEntered,
        NebulaGameWorkshopEntered,
        NebulaGameChangingWorld
    }
}
