namespace Nebula.Mmo.Games
{
    /// <summary>
    /// Requests of the game server that the views send for the player.
    /// </summary>
    public static class Operations
    {
        /// <summary>Leaves the workshop (station) for the world.</summary>
        public static void ExitWorkshop(NetworkGame game)
        {
            game.ExitWorkshop();
        }
    }
}
