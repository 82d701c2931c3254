namespace Nebula.Resources
{
    /// <summary>
    /// Sounds of the user interface.
    /// </summary>
    public enum UISoundType
    {
        ButtonClick,
        Panel,
        Notification
    }
}
