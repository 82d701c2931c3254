using UnityEngine;

public class RotateAroundLocalZ : MonoBehaviour
{
    private Transform cachedTransform;
    public float rotationSpeed = 1f;

    // Use this for initialization
    void Start()
    {
        cachedTransform = transform;
    }
	
    // Update is called once per frame
    void Update()
    {
        // Degrees per second around the object's own Z axis, since Rotate defaults to local space.
        cachedTransform.Rotate(Vector3.forward, rotationSpeed*Time.deltaTime);
    }
}
