namespace Nebula.Chat
{
    /// <summary>
    /// What kind of information a world object shows: a plain item, or a chest with contents.
    /// </summary>
    public enum ObjectInfoType
    {
        Item,
        Chest
    }
}
