/*
 * Spawns a screen-edge arrow pointing toward a damage source. The arrow is removed after two
 * seconds or once the target is gone. Start creates the prefab under the 3D canvas and calls Init.
 * FixedUpdate projects the target into canvas space and clamps it inside a 30-unit margin. The
 * particle arrow is visible only when the target is off screen and in front of the camera, rotated
 * by its direction angle.
 */
using UnityEngine;
using Nebula;
using Game.Space;

namespace Nebula.UI {
	public class DamageArrow : MonoBehaviour {
		float mTimer = 2.0f;
		Transform mTarget;
		ParticleSystem mCanvas;
		float mWidth = 30;
		float mHeight = 30;

		public static void Start(Transform trans) {
			GameObject obj = Instantiate(NRes.Get.prefabs.Get("Prefabs/UI/DamageArrow"));
			obj.transform.SetParent(MainCanvas3d.Get().transform);
			obj.GetComponent<DamageArrow>().Init(trans);
		}

		public static float Angle(Vector3 start, Vector3 end) {
			// Mathf.Rad2Deg converts radians to degrees, and negative angles are shifted into [0, 360);
			// for example, (0,-1) gives -90, which is returned as 270.
			float angle = (Mathf.Atan2(end.y - start.y, end.x - start.x)) * Mathf.Rad2Deg;
			if(0.0f > angle) {
				angle += 360.0f;
			}
			return angle;
		}

		public void Init(Transform trg) {
			mTarget = trg;
			transform.localScale = Vector3.one;
			mCanvas = GetComponent<ParticleSystem>();
			// Starts transparent so nothing shows before FixedUpdate decides visibility.
			mCanvas.startColor = new Color(1.0f, 1.0f, 1.0f, 0.0f);
		}

		public void End() {
			Destroy(gameObject);
		}

		public void Update() {
			if(mTimer > 0.0f && mTarget != null) {
				mTimer -= Time.deltaTime;
			} else {
				End();
			}
		}

		public void FixedUpdate() {
			if(mTarget == null) {
				return;
			}
			// Screen pixels are divided by the canvas scale factor to get canvas units. The z
			// value is depth, which is negative when the target is behind the camera.
			Vector3 toPos = (Camera.main.WorldToScreenPoint(mTarget.position) * 1.0f / MainCanvas3d.GetScaleFactor());
			float sizeY = MainCanvas3d.GetSize().y;
			float sizeX = MainCanvas3d.GetSize().x;
			float halfX = sizeX / 2.0f;
			float halfY = sizeY / 2.0f;
			bool neg = false;
			if(toPos.z < 0.0f) {
				neg = true;
			}
			toPos.z = 0.0f;
			// Recentres on the canvas middle: on a 1920x1080 canvas, a point at (1900, 540)
			// becomes (940, 0), and x is then clamped to 930, leaving inScreen[0] false.
			toPos.x -= halfX;
			toPos.y -= halfY;
			bool[] inScreen = new bool[2];
			float rot = 0.0f;
			if(toPos.x < -halfX + mWidth) {
				toPos.x = -halfX + mWidth;
			} else if(toPos.x >= halfX - mWidth) {
				toPos.x = halfX - mWidth;
			} else {
				inScreen[0] = true;
			}
			if(toPos.y < -halfY + mHeight) {
				toPos.y = -halfY + mHeight;
			} else if(toPos.y >= halfY - mHeight) {
				toPos.y = halfY - mHeight;
			} else {
				inScreen[1] = true;
			}

			if((inScreen[0] && inScreen[1]) || neg) {
				mCanvas.startColor = new Color(1.0f, 1.0f, 1.0f, 0.0f);
			} else {
				mCanvas.startColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			}

			transform.localRotation.SetLookRotation(toPos);
			rot = Angle(new Vector3(0, 0, 0), toPos);
			// startRotation takes radians while Particle.rotation takes degrees. Existing
			// particles are turned too, so already emitted ones follow the new direction.
			mCanvas.startRotation = Mathf.Deg2Rad * -rot;
			ParticleSystem.Particle[] particles = new ParticleSystem.Particle[mCanvas.particleCount];
			int cnt = mCanvas.GetParticles(particles);
			for(int i = 0; i < cnt; ++i) {
				particles[i].rotation = -rot;
			}
			mCanvas.SetParticles(particles, cnt);
			transform.localPosition = toPos;
		}
	}
}
