using UnityEngine;

/// <summary>
/// Extension methods the game uses on engine objects.
/// </summary>
public static class SpaceExtensions
{
    /// <summary>
    /// Shows the object; it is left alone when it is already active.
    /// </summary>
    public static void ActivateSelf(this GameObject obj)
    {
        if (!obj.activeSelf)
        {
            obj.SetActive(true);
        }
    }

    /// <summary>
    /// Hides the object; it is left alone when it is already inactive.
    /// </summary>
    public static void DeactivateSelf(this GameObject obj)
    {
        if (obj.activeSelf)
        {
            obj.SetActive(false);
        }
    }
}
