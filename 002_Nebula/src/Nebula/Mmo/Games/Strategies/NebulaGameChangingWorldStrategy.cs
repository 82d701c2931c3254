namespace Nebula.Mmo.Games.Strategies
{
    /// <summary>
    /// Strategy while the player jumps to another world; replies still arrive until the server
    /// moves the player.
    /// </summary>
    public class NebulaGameChangingWorldStrategy : NebulaGameWorldEnteredStrategy
    {
        public override GameState State
        {
            get { return GameState.NebulaGameChangingWorld; }
        }
    }
}
