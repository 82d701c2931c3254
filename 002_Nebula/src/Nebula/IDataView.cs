namespace Nebula
{
    /// <summary>
    /// A view that shows one data object; list views find a view by its data.
    /// </summary>
    public interface IDataView<T>
    {
        T data { get; }
    }
}
