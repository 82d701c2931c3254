namespace Nebula
{
    /// <summary>
    /// What happened to an object a list view shows. ADD is the default, so a change made
    /// without a type adds its object.
    /// </summary>
    public enum ChangeType
    {
        ADD,
        REMOVE,
        UPDATE
    }
}
