namespace Nebula
{
    /// <summary>
    /// One change a list view applies: the object and whether it is added, updated or removed.
    /// </summary>
    public class ObjectChange<T>
    {
        public ChangeType ChangeType { get; set; }
        public T TargetObject { get; set; }
    }
}
