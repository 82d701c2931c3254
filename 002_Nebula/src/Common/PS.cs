namespace Common
{
    /// <summary>
    /// Property codes of world objects that the game server sets.
    /// </summary>
    public enum PS : byte
    {
        Control = 1,
        ItemHasTarget,
        ItemTargetId,
        ItemTargetType
    }
}
