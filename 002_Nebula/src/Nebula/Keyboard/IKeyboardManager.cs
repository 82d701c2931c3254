namespace Nebula.Keyboard
{
    /// <summary>
    /// Holds the key maps and switches the one in use.
    /// </summary>
    public interface IKeyboardManager
    {
        void ChangeKeyboard(IKeyboard keyboard);

        IKeyboard GetKeyboard(KeyboardType type);
    }
}
