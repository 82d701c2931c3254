namespace Nebula.Mmo.Games.Strategies
{
    /// <summary>
    /// Strategy while the player is docked in a workshop (station); it handles the same replies and
    /// events as in the world.
    /// </summary>
    public class NebulaGameWorkshopEnteredStrategy : NebulaGameWorldEnteredStrategy
    {
        public override GameState State
        {
            get { return GameState.NebulaGameWorkshopEntered; }
        }
    }
}
