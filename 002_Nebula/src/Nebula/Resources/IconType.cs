namespace Nebula.Resources
{
    /// <summary>
    /// Kinds of object icons.
    /// </summary>
    public enum IconType
    {
    }
}
