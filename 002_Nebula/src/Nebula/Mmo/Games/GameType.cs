namespace Nebula.Mmo.Games
{
    /// <summary>
    /// The connections the client keeps: master, login, select-character (social) and game server.
    /// </summary>
    public enum GameType
    {
        Master,
        Login,
        SelectCharacter,
        Game
    }
}
