/*
 * Links this object to the nearest planet item with a mining beam. Start plays a structure sound
 * and starts a coroutine that calls FindPlanets every 5 seconds until a planet is found;
 * FindPlanets then turns the object toward it and builds a beam effect chosen by planet type. When
 * a MiningLaser was built, Update keeps its ends on this object and the planet each frame, and
 * OnDisable destroys it.
 */
using Common;
using Game.Space;
using Nebula.Client;
using Nebula.Effects;
using Nebula.Mmo.Games;
using Nebula.Mmo.Items;
using Nebula.Mmo.Items.Components;
using Nebula.Resources;
using UnityEngine;

namespace Nebula.Unity
{
	public class MiningStation : MonoBehaviour
	{
		public GameObject laserPrefab;

		private bool mPlanetFounded;

		private Item mPlanetItem;

		/// <summary>
		/// Set only by PlanetLaserInit and AsteroidLaserInit; other beams get no per-frame update
		/// and OnDisable leaves them.
		/// </summary>
		private MiningLaser laser;

		private void Start()
		{
			if (Singleton<AudioControloller>.Get != null)
			{
				Singleton<AudioControloller>.Get.PlayEffect(Race.Protoss, GameEffectSoundType.CreateStructure);
			}
			StartCoroutine(CorFindPlanet());
		}

		private void Update()
		{
			// Skips the frame when the planet's view is gone or no laser exists.
			if (mPlanetFounded && mPlanetItem != null && mPlanetItem.view != null && laser != null)
			{
				laser.UpdateEnds(base.transform.position, mPlanetItem.view.transform.position);
			}
		}

		private System.Collections.IEnumerator CorFindPlanet()
		{
			// FindPlanets runs at once, then every 5 seconds, and the loop ends only after a
			// planet with a view is found.
			while (!mPlanetFounded)
			{
				FindPlanets();
				yield return new WaitForSeconds(5f);
			}
		}

		private void PlanetLaserInit()
		{
			// The instance starts unparented; only the BulletHeal2 child moves under this object,
			// so the later MiningLaser search covers what remains of the instance.
			var obj = Instantiate(Singleton<NRes>.Get.prefabs.Get("Effects/MiningLaser")) as GameObject;
			BulletHeal2 pulseBeam = obj.GetComponentInChildren<BulletHeal2>();
			if (pulseBeam != null)
			{
				pulseBeam.transform.SetParent(base.gameObject.transform);
				pulseBeam.transform.localPosition = Vector3.zero;
				pulseBeam.transform.localRotation = Quaternion.identity;
				pulseBeam.Init(mPlanetItem.View, base.gameObject, 0f, 0f, 0.5f);
				pulseBeam.SetLoop();
			}
			laser = obj.GetComponentInChildren<MiningLaser>();
		}

		private void NebulaLaserInit()
		{
			var obj = Instantiate(Singleton<NRes>.Get.prefabs.Get("Effects/MiningLaser3")) as GameObject;
			// The whole instance sits at this object's origin as a child, so it moves and is
			// destroyed with it; no laser is kept.
			obj.transform.SetParent(base.gameObject.transform);
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localRotation = Quaternion.identity;
		}

		private void StarLaserInit()
		{
			// Builds a looping pulse beam that starts from its end and a looping segment beam,
			// both moved under this object; no laser is kept.
			var obj = Instantiate(Singleton<NRes>.Get.prefabs.Get("Effects/MiningLaser2")) as GameObject;
			BulletHeal2 pulseBeam = obj.GetComponentInChildren<BulletHeal2>();
			if (pulseBeam != null)
			{
				pulseBeam.transform.SetParent(base.gameObject.transform);
				pulseBeam.transform.localPosition = Vector3.zero;
				pulseBeam.transform.localRotation = Quaternion.identity;
				pulseBeam.Init(mPlanetItem.View, base.gameObject, 0f, 2f, 1f);
				pulseBeam.SetLoop();
				pulseBeam.SetStartFromEnd();
			}
			BulletHeal segmentBeam = obj.GetComponentInChildren<BulletHeal>();
			if (segmentBeam != null)
			{
				segmentBeam.transform.SetParent(base.gameObject.transform);
				segmentBeam.transform.localPosition = Vector3.zero;
				segmentBeam.transform.localRotation = Quaternion.identity;
				segmentBeam.Init(mPlanetItem.View, base.gameObject, 5f, 15f);
				segmentBeam.SetLoop();
			}
		}

		private void CometLaserInit()
		{
			// Same as StarLaserInit but from MiningLaser4.
			var obj = Instantiate(Singleton<NRes>.Get.prefabs.Get("Effects/MiningLaser4")) as GameObject;
			BulletHeal2 pulseBeam = obj.GetComponentInChildren<BulletHeal2>();
			if (pulseBeam != null)
			{
				pulseBeam.transform.SetParent(base.gameObject.transform);
				pulseBeam.transform.localPosition = Vector3.zero;
				pulseBeam.transform.localRotation = Quaternion.identity;
				pulseBeam.Init(mPlanetItem.View, base.gameObject, 0f, 2f, 1f);
				pulseBeam.SetLoop();
				pulseBeam.SetStartFromEnd();
			}
			BulletHeal segmentBeam = obj.GetComponentInChildren<BulletHeal>();
			if (segmentBeam != null)
			{
				segmentBeam.transform.SetParent(base.gameObject.transform);
				segmentBeam.transform.localPosition = Vector3.zero;
				segmentBeam.transform.localRotation = Quaternion.identity;
				segmentBeam.Init(mPlanetItem.View, base.gameObject, 5f, 15f);
				segmentBeam.SetLoop();
			}
		}

		private void AsteroidLaserInit()
		{
			var obj = Instantiate(Singleton<NRes>.Get.prefabs.Get("Effects/MiningLaser5")) as GameObject;
			BulletHeal2 pulseBeam = obj.GetComponentInChildren<BulletHeal2>();
			if (pulseBeam != null)
			{
				pulseBeam.transform.SetParent(base.gameObject.transform);
				pulseBeam.transform.localPosition = Vector3.zero;
				pulseBeam.transform.localRotation = Quaternion.identity;
				pulseBeam.Init(mPlanetItem.View, base.gameObject, 0f, 0f, 0.25f);
				pulseBeam.SetLoop();
				pulseBeam.SetStartFromEnd();
			}
			laser = obj.GetComponentInChildren<MiningLaser>();
		}

		private void FindPlanets()
		{
			var list = new System.Collections.Generic.List<Item>();
			var source = NetworkGame.Instance().FindItems(ComponentID.Planet);
			// Keeps the nearest item that has a view; planets at 40, 25 and 60 units pick the one
			// at 25. With none, mPlanetItem stays null and the coroutine tries again.
			float nearestDistance = float.MaxValue;
			foreach (var item in source)
			{
				if (item.Value.view != null)
				{
					float distance = Vector3.Distance(transform.position, item.Value.view.transform.position);
					if (distance < nearestDistance)
					{
						nearestDistance = distance;
						mPlanetItem = item.Value;
					}
				}
			}
			if (mPlanetItem != null)
			{
				mPlanetFounded = true;
			}
			if (mPlanetFounded)
			{
				// Faces the planet first; with no MmoPlanetComponent no beam is built, yet the
				// search still stops.
				base.transform.forward = (mPlanetItem.view.transform.position - base.transform.position).normalized;
				var mmoPlanetComponent = mPlanetItem.GetMmoComponent<MmoPlanetComponent>();
				if (mmoPlanetComponent != null)
				{
					switch (mmoPlanetComponent.planetType)
					{
					case PlanetType.Asteroid:
						AsteroidLaserInit();
						break;
					case PlanetType.Nebula:
						NebulaLaserInit();
						break;
					// RocketPlanet and any unlisted type both get the planet beam.
					case PlanetType.RocketPlanet:
						PlanetLaserInit();
						break;
					default:
						PlanetLaserInit();
						break;
					}
				}
			}
		}

		private void OnDisable()
		{
			if (laser != null)
			{
				// Destroys only the MiningLaser's object.
				Destroy(laser.gameObject, 0f);
			}
		}
	}
}
