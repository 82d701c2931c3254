/*
 * Flies a rigidbody ship around the origin, steering toward random points and thrusting forward
 * each frame.
 */
using UnityEngine;

public class LoginShipBot : UnityEngine.MonoBehaviour
{
	private Rigidbody _rigidbody;

	public Vector3 _derection;

	public float range = 2f;

	public float speed = 5f;

	public float maneuverability = 5f;

	private void Update()
	{
		if (_rigidbody == null)
		{
			_rigidbody = GetComponent<Rigidbody>();
		}
		if (!(bool)_rigidbody)
		{
			return;
		}
		// Within 10 units of the target, a new one is picked inside a sphere of radius range.
		if (Vector3.Distance(base.transform.position, _derection) < 10f)
		{
			_derection = Random.insideUnitSphere * range;
		}
		base.transform.rotation = Quaternion.RotateTowards(from: base.transform.rotation, to: Quaternion.LookRotation(_derection - base.transform.position), maxDegreesDelta: maneuverability);
		_rigidbody.velocity += base.transform.forward * speed * Time.deltaTime;
		// Drags off half the velocity per second, capping speed.
		_rigidbody.velocity -= _rigidbody.velocity / 2f * Time.deltaTime;
	}

	public LoginShipBot()
	{
	}
}
