namespace ServerClientCommon
{
    /// <summary>
    /// Kinds of servers the master lists.
    /// </summary>
    public enum ServerType
    {
        Master,
        Login,
        SelectCharacter,
        Game
    }
}
