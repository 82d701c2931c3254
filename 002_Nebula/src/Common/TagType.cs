namespace Common
{
    /// <summary>
    /// Value type of a tag of a world object.
    /// </summary>
    public enum TagType
    {
        @bool,
        @int,
        @float,
        @string
    }
}
