namespace Nebula.Keyboard
{
    /// <summary>
    /// Kinds of key map a keyboard manager can hand out: the menus' map and the game's map.
    /// </summary>
    public enum KeyboardType
    {
        Default,
        Game
    }
}
