/*
 * Defines what every settings tab provides: apply or revert its own pending edits, and report
 * which category it belongs to.
 */
using UnityEngine;

namespace Nebula.UI
{
	public abstract class BaseSettingTab : MonoBehaviour
	{
		public enum SettingTabType
		{
			Performance,
			Audio,
			Game,
			UI,
		}

		public abstract void Apply();
		public abstract void Revert();
		public abstract SettingTabType tabType { get; }
	}
}
