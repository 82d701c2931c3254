using UnityEngine;

public class LoginShipBot : UnityEngine.MonoBehaviour
{
	private Rigidbody _rg;

	public Vector3 _derection;

	public float range = 2f;

	public float speed = 5f;

	public float maneuverability = 5f;

	private void Update()
	{
		if (_rg == null)
		{
			_rg = GetComponent<Rigidbody>();
		}
		if (!(bool)_rg)
		{
			return;
		}
		// Within 10 units of the target, a new one is picked inside a sphere of radius range
		// around the origin.
		if (Vector3.Distance(base.transform.position, _derection) < 10f)
		{
			_derection = Random.insideUnitSphere * range;
		}
		base.transform.rotation = Quaternion.RotateTowards(from: base.transform.rotation, to: Quaternion.LookRotation(_derection - base.transform.position), maxDegreesDelta: maneuverability);
		// Thrust against drag of half the velocity per second levels off at twice speed, 10 by
		// default.
		_rg.velocity += base.transform.forward * speed * Time.deltaTime;
		_rg.velocity -= _rg.velocity / 2f * Time.deltaTime;
	}

	public LoginShipBot()
	{
	}
}
