using Common;
using UnityEngine;

namespace Nebula.UI
{
    /// <summary>
    /// Colour and screen helpers of the views.
    /// </summary>
    public static class Utils
    {
        private static int sSavedMatrices;

        /// <summary>A colour from 0..255 channel values, opaque.</summary>
        public static Color RGB(int r, int g, int b)
        {
            return new Color(r / 255f, g / 255f, b / 255f, 1f);
        }

        /// <summary>The text colour of an item of that quality; plain items are white.</summary>
        public static Color ItemColor(ObjectColor color)
        {
            switch (color)
            {
                case ObjectColor.GREEN:
                    return RGB(98, 214, 60);
                case ObjectColor.BLUE:
                    return RGB(61, 150, 255);
                case ObjectColor.YELLOW:
                    return RGB(248, 223, 38);
                case ObjectColor.ORANGE:
                    return RGB(253, 150, 28);
                default:
                    return Color.white;
            }
        }

        /// <summary>The quality colour that marks a target of that difficulty.</summary>
        public static ObjectColor Difficulty2ObjectColor(Difficulty difficulty)
        {
            switch (difficulty)
            {
                case Difficulty.HIGHEST:
                    return ObjectColor.ORANGE;
                default:
                    return ObjectColor.NONE;
            }
        }

        /// <summary>
        /// The GUI rectangle of the given size centred on the screen point of a world position;
        /// GUI coordinates count y from the top of the screen.
        /// </summary>
        public static Rect WorldPos2ScreenRect(Vector3 worldPosition, Vector2 size, Camera camera)
        {
            Vector3 screen = camera.WorldToScreenPoint(worldPosition);
            return new Rect(screen.x - size.x * 0.5f, Screen.height - screen.y - size.y * 0.5f, size.x, size.y);
        }

        /// <summary>
        /// Starts a block of GUI drawing in the screen-scaled GUI space; pairs with RestoreMatrix.
        /// The GUI draws nothing here, so only the nesting is kept.
        /// </summary>
        public static void SaveMatrix()
        {
            sSavedMatrices++;
        }

        /// <summary>Ends the block started by the last SaveMatrix; an unpaired call does nothing.</summary>
        public static void RestoreMatrix()
        {
            if (sSavedMatrices > 0)
            {
                sSavedMatrices--;
            }
        }
    }
}
