// Stand-in for the effect pack's projectile settings component: it holds the target the projectile flies at.
using UnityEngine;

/// <summary>
/// Settings of a projectile effect: the object it flies at.
/// </summary>
public class EffectSettings : MonoBehaviour
{
    public GameObject Target;
}
