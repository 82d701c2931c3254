namespace Common
{
    /// <summary>
    /// Kinds of zones of the star map.
    /// </summary>
    public enum WorldType
    {
        Source,
        Populated,
        Neutral,
        Child
    }
}
