namespace Nebula.Keyboard
{
    /// <summary>
    /// Kinds of key map a keyboard manager can hand out.
    /// </summary>
    public enum KeyboardType
    {
    }
}
