namespace Nebula
{
    /// <summary>
    /// A view that shows one data item of a list.
    /// </summary>
    public interface IDataView<T>
    {
        T data { get; }
    }
}
