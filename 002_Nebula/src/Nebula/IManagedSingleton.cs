namespace Nebula
{
    /// <summary>
    /// A singleton that SingletonManager keeps track of and can destroy all at once.
    /// </summary>
    public interface IManagedSingleton
    {
        string singletonName { get; }

        void ManagedDestroy();
    }
}
