using UnityEngine;

/// <summary>
/// Settings of a projectile effect: the object it flies at.
/// </summary>
public class EffectSettings : MonoBehaviour
{
    public GameObject Target;
}
