// Stand-in for the effect pack's projectile component: once started it moves toward its target; nothing is drawn.
using UnityEngine;

/// <summary>
/// A projectile that, once started, flies at the target of its effect settings and stops when it
/// reaches it.
/// </summary>
public class ProjectileCollisionBehaviour : MonoBehaviour
{
    public EffectSettings effectSettings;
    public float speed = 20f;

    public bool started { get; private set; }
    public bool collided { get; private set; }

    public void StartProjectile()
    {
        started = true;
        collided = false;
    }

    void Update()
    {
        if (!started || collided || effectSettings == null || effectSettings.Target == null)
        {
            return;
        }
        Vector3 target = effectSettings.Target.transform.position;
        transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
        if (Vector3.Distance(transform.position, target) < 0.01f)
        {
            collided = true;
        }
    }
}
