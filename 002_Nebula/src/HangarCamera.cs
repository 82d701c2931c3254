/*
 * Keeps the camera on the line from the target through its current position, at a distance set by
 * the scroll wheel.
 */
using UnityEngine;
using Nebula;

public class HangarCamera : MonoBehaviour {
	public Transform target;
	public float distance = 10.0f;
	
	public float minDistance = 1.5f;
	public float maxDistance = 500.0f;
	
	public float zoomSpeed = 1.0f;
	
	private Vector3 deltaCameraPosition;

	void Start () {
	}

	void Update () {
		// The distance changes even without a target, but it is clamped only when a target is set.
		distance -= Input.GetAxis("Mouse ScrollWheel") * zoomSpeed * Time.deltaTime;
		
		if (target)
		{
			distance = Mathf.Clamp(distance, minDistance, maxDistance);
			
			deltaCameraPosition = transform.position - target.transform.position;
			
			transform.localPosition = target.transform.position + deltaCameraPosition.normalized * distance;
		}
	}
}
