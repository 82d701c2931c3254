using UnityEngine;

namespace Nebula.UI
{
    /// <summary>
    /// Marks the image of the weapon toggle on the ship screen: the image drawn white in the
    /// prefab, which the screen tints with the fitted weapon's quality colour.
    /// </summary>
    [RequireComponent(typeof(UnityEngine.UI.Image))]
    public class WhiteWeaponImage : MonoBehaviour
    {
    }
}
