using UnityEngine;

namespace Nebula.Unity
{
    /// <summary>
    /// Turns the screen to the UI layout the player chose.
    /// </summary>
    public static class ScreenUtils
    {
        public static void SetupOrientation(bool isPortrait)
        {
            Screen.orientation = isPortrait ? ScreenOrientation.Portrait : ScreenOrientation.LandscapeLeft;
        }
    }
}
