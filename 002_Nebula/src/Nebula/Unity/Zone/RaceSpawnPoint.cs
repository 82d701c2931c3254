/*
 * In the editor outside play mode, copies this object's position each frame into the scene Zone's
 * spawn point for its race, but only while active is set. In play mode the object deactivates
 * itself at Start.
 */
using UnityEngine;
using System;
using Nebula;
using Nebula.Server;


namespace Nebula.Unity.Zone
{
	[ExecuteInEditMode]
	public class RaceSpawnPoint : MonoBehaviour
	{
		public Common.Race race = Common.Race.Other;
		public bool active = false;	//specify if the object acts like a spawn point or not

		void Start()
		{
			if (Application.isPlaying)
			{
				gameObject.SetActive(false);
			}
		}

		void Update()
		{
			if (!Application.isPlaying)
			{
				SetSpawnRace();
			}
		}

		void SetSpawnRace()
		{
			// The Zone is looked up anew each frame; if none is found, or the race is not one of
			// the three cases, nothing is written.
			Nebula.Server.Zone zone = UnityEngine.Object.FindObjectOfType<Nebula.Server.Zone>();

			if (zone && active)
			{
				switch (race)
				{
				case Common.Race.Borguzand:
					zone.borguzandsSpawnPoint = transform.position;
					break;
				case Common.Race.Human:
					zone.humansSpawnPoint = transform.position;
					break;
				case Common.Race.Criptizoid:
					zone.criptizidsSpawnPoint = transform.position;
					break;
                }
			}
		}
	}
}
