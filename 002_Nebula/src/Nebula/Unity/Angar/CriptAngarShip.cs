using UnityEngine;

namespace Nebula.Unity.Angar
{
	public class CriptAngarShip : MonoBehaviour
	{
		/// <summary>
		/// Polled by CriptAngar after Enter; only this class can set it.
		/// </summary>
		public bool entered
		{
			get;
			private set;
		}
		void Start()
		{

		}

		/// <summary>Starts the ship's entry animation; the hangar then hands the ship to its camera.</summary>
		public void Enter()
		{
			GetComponent<Animator>().SetBool("NeedEnter", true);
			entered = true;
		}
	}
}
