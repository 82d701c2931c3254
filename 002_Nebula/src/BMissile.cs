/*
 * Flies a projectile from a source toward a target along a quadratic Bezier curve, then explodes.
 * SetTarget must be called first, and until then Update does nothing. Each frame the curve is
 * rebuilt from the live source and target positions. In the first stage the missile steers toward
 * the moving curve point. Once the curve's nominal duration has passed, it lerps straight to that
 * point and explodes on arrival. Losing either transform, or more than five seconds of flight,
 * also triggers the explosion.
 */
using UnityEngine;

// Custom bezier moving prjectile
public class BMissile : MonoBehaviour {

	public GameObject explositionPrefab;
	public GameObject smoke;

	private Transform mSource;
	private Transform mTarget;

	private bool mStarted;
	private float mTimer;

	private bool s2Started;
	private Vector3 s2Start;
	private float s2Duration;
	private float s2Timer;

	public float p1dirkoef = 0.3f;
	public float p1lenkoef = 0.3f;
	public float p1akoef = 1f;
	public float p1bkoef = 1f;

	public float rotateSpeed = 15f;
	public float speed = 30;

	public void SetTarget(Transform source, Transform target) {
		mSource = source;
		mTarget = target;

		// The timer starts slightly above zero, so the first curve point already lies a little
		// past the source.
		mTimer = 0.03f;
		mStarted = true;
	}

	void Update () {
	
		if (!mStarted) {
			return;
		}

		if (!mSource) {
			TimeoutExplode();
			return;
		}

		if (!mTarget) {
			TimeoutExplode();
			return;
		}

		mTimer += Time.deltaTime;

		Vector3 bPos = PerfectBezierPoint(mTimer);

		if (!s2Started) {

			Vector3 toTargetBez = (bPos - transform.position).normalized;
			transform.position += (speed - 1) * Time.deltaTime * toTargetBez;

			transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(toTargetBez), rotateSpeed);

			// Stage one ends once the timer passes distance / speed, which is the point where the
			// Bezier parameter reaches 1.
			if (mTimer > duration) {
				s2Started = true;
				s2Start = transform.position;
				// Stage two's length is the remaining gap divided by the same reduced speed; for
				// example, a 2-unit gap at speed 30 gives 2 / 29, about 0.069 s.
				s2Duration = (transform.position - bPos).magnitude / (speed - 1);
			}

		}else {
			s2Timer += Time.deltaTime;
			// Clamped so the lerp never overshoots the end point, even when one frame carries
			// s2Timer past s2Duration.
			float t = Mathf.Clamp01(s2Timer / s2Duration);
			transform.position = Vector3.Lerp(s2Start, bPos, t);
			transform.rotation = Quaternion.LookRotation((bPos - transform.position).normalized);

			if (s2Timer >= s2Duration) {
				TimeoutExplode();
				mStarted = false;
			}
		}

		// overall flight timeout
		if (mTimer > 5f) {
			TimeoutExplode();
			mStarted = false;
		}
	}

	Vector3 direction {
		get { 
			return mTarget.position - mSource.position;
		}
	}

	float distance {
		get { 
			return Vector3.Distance(mSource.position, mTarget.position);
		}
	}

	// duration equals distance divide speed
	float duration {
		get { return distance / speed;}
	}

	Vector3 PerfectBezierPoint (float timer) {

		// normalize time
		float time = Mathf.Clamp01(timer / duration);
		float oneMinusTime = 1f - time;

		Vector3 resultPos =
			// 1
			oneMinusTime * oneMinusTime   * mSource.position +
			// 2
			2 * oneMinusTime  * time * p1 +
			// 3
			time *time*mTarget.position;

		return resultPos;
	}

	Vector3 p1 {
		get {
			Vector3 dir = direction; 
			// The control point sits p1dirkoef of the way along the source-to-target line, pushed
			// sideways by p1lenkoef times the distance; with the defaults and a distance of 10, it
			// is 3 units along and 3 units off.
			return mSource.position + dir * p1dirkoef   +   directionNormal*p1lenkoef*dir.magnitude;
		}
	}

	Vector3 dirNorm1 {
		get { 
			Vector3 dir = direction; 
			return new Vector3 (dir.y, -dir.x, 0);
		}
	}

	Vector3 dirNorm2 {
		get { 
			Vector3 dir = direction; 
			return new Vector3 (dir.z, 0, -dir.x);
		}
	}

	/// <summary>
	/// Blends two vectors that are each perpendicular to direction, one in the XY plane and one in
	/// XZ, weighted by p1akoef and p1bkoef.
	/// </summary>
	Vector3 directionNormal {
		get { 
			return (p1akoef * dirNorm1.normalized + p1bkoef * dirNorm2.normalized).normalized;   
		}
	}

    void TimeoutExplode() {
        mStarted = false;
        if (explositionPrefab) {
            GameObject go = null;
            go =
                Instantiate(explositionPrefab, transform.position, transform.rotation) as
                   GameObject;
            Destroy(go, 4.0f);
        }

		if (smoke) {
			// The smoke is detached before this object is destroyed, with emission stopped and a
			// 4-second delay passed to TimedObjectDestructorManual.
			smoke.transform.parent = null;
			smoke.GetComponent<ParticleSystem>().enableEmission = false;
			smoke.AddComponent<TimedObjectDestructorManual>().DestroyWithDelay(4);
		}

        Destroy(gameObject);
    }
}
