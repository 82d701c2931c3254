/*
 * Switches every ConstructableObject under this object between its construction material and its
 * normal one, and tracks which state is current.
 */
using UnityEngine;

namespace Nebula.Unity
{
	/// <summary>
	/// 建筑工地显示功能实现
	/// </summary>
	public class Construct : MonoBehaviour
	{
		public enum ConstructState
		{
			normal, construct
		}

		ConstructState mCurrentState;

		/// <summary>
		/// 变为工地状态
		/// </summary>
		public void MakeConstruct()
		{
			// The state guard makes repeated calls do nothing. Parts are fetched on each call, so
			// parts added later are included; by GetComponentsInChildren's default, only active
			// ones are found.
			if (mCurrentState == ConstructState.normal)
			{
				mCurrentState = ConstructState.construct;
				var parts = GetComponentsInChildren<ConstructableObject>();
				foreach (var part in parts)
				{
					part.SetUnderConstruct();
				}
			}
		}

		/// <summary>
		/// 变为正常
		/// </summary>
		public void MakeUnconstruct()
		{
			if (mCurrentState == ConstructState.construct)
			{
				mCurrentState = ConstructState.normal;
				var parts = GetComponentsInChildren<ConstructableObject>();
				foreach (var part in parts)
				{
					part.UnsetUnderConstruct();
				}
			}
		}
	}
}
