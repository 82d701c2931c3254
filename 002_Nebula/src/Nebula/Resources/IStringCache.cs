namespace Nebula.Resources
{
    /// <summary>
    /// Localized strings by key.
    /// </summary>
    public interface IStringCache
    {
        string Get(string key);
    }
}
