namespace Nebula
{
    /// <summary>
    /// One pending change of a list view: the item and what to do with its view.
    /// </summary>
    public class ObjectChange<T>
    {
        public ChangeType ChangeType { get; set; }
        public T TargetObject { get; set; }
    }
}
