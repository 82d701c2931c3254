namespace Common
{
    /// <summary>
    /// Control states of the player's ship.
    /// </summary>
    public enum PlayerState : byte
    {
        FLY = 0
    }
}
