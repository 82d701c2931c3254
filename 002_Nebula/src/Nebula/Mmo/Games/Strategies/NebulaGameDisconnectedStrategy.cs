namespace Nebula.Mmo.Games.Strategies
{
    /// <summary>
    /// Strategy while the game server connection is closed. It registers no handlers.
    /// </summary>
    public class NebulaGameDisconnectedStrategy : DefaultStrategy
    {
        public override GameState State
        {
            get { return GameState.NebulaGameDisconnected; }
        }
    }
}
