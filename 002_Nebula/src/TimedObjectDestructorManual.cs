using UnityEngine;

/// <summary>
/// Destroys its object after a delay that the code sets when it adds the component.
/// </summary>
public class TimedObjectDestructorManual : MonoBehaviour
{
    public void DestroyWithDelay(float delay)
    {
        Destroy(gameObject, delay);
    }
}
