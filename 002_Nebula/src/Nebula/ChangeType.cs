namespace Nebula
{
    /// <summary>
    /// What a list refresh does with one item; ADD is the default.
    /// </summary>
    public enum ChangeType
    {
        ADD,
        REMOVE,
        UPDATE
    }
}
