namespace Nebula
{
    /// <summary>
    /// How the player steers the game camera: mouse orbit (Normal), strategy view (RTS) or touch.
    /// </summary>
    public enum CameraStrategyType
    {
        Normal,
        RTS,
        Touch
    }
}
