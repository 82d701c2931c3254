namespace Nebula.UI
{
    /// <summary>
    /// How a compared stat stands against the current one: the same, better or worse.
    /// </summary>
    public enum UpStatus
    {
        Equal,
        Up,
        Down
    }
}
