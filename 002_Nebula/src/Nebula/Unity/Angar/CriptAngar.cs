/*
 * Drives the hangar scene. An IMGUI Start button runs a coroutine that opens all doors and waits
 * until every door reports open. It then sends the ship in and waits for it, points the hangar
 * camera at the ship, and disables the ship's Animator.
 */
using UnityEngine;

namespace Nebula.Unity.Angar
{
	public class CriptAngar : MonoBehaviour
	{
		public CriptAngarDoor[] doors;
		public CriptAngarShip ship;

		public HangarCamera angarCamera;

		void OnGUI()
		{
			if (GUI.Button(new Rect(0, 0, 100, 50), "Start"))
			{
				StartCoroutine(EnterShip());
			}

			if (GUI.Button(new Rect(0, 50, 100, 50), "Close"))
			{
			}
		}

		void OpenDoors()
		{
			foreach (var door in doors)
			{
				door.Open();
			}
		}

		void CloseDoors()
		{
			foreach (var door in doors)
			{
				door.Close();
			}
		}

		bool doorsOpened
		{
			get
			{
				// True only when every door is open; an empty door array counts as open.
				bool result = true;

				foreach (var door in doors)
				{
					if (!door.opened)
					{
						result = false;
						break;
					}
				}
				return result;
			}
		}

		System.Collections.IEnumerator EnterShip()
		{
			OpenDoors();

			yield return new WaitForSeconds(0.5f);

			while (!doorsOpened)
			{
				yield return new WaitForEndOfFrame();
			}

			ship.Enter();

			yield return new WaitForSeconds(0.5f);

			while (!ship.entered)
			{
				yield return new WaitForEndOfFrame();
			}

			angarCamera.target = ship.transform;

			ship.GetComponent<Animator>().enabled = false;
		}
	}
}
