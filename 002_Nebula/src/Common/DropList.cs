namespace Common
{
    /// <summary>
    /// Drop tables a shared chest can give out.
    /// </summary>
    public enum DropList
    {
        common,
        rare
    }
}
