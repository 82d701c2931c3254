namespace Nebula
{
    /// <summary>
    /// Whether touch input steers the camera and ship; it is off while the map or a loading screen
    /// is up.
    /// </summary>
    public static class InputManager
    {
        public static bool mTouchsIsActive = true;
    }
}
