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

		public void Enter()
		{

		}
	}
}
