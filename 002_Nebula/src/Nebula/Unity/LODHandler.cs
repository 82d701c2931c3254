/*
 * Pushes the user's LOD screen-height setting into the first level of the LODGroup required on
 * this object. It runs once on Start and again for each "kLODDistance" setting-change event
 * received while the component is enabled.
 */
using UnityEngine;

namespace Nebula.Unity {
	/// <summary>
	/// Handle chagning LOD distances
	/// </summary>
	[DisallowMultipleComponent()]
	[RequireComponent(typeof(LODGroup))]
	public class LODHandler : MonoBehaviour {

		private LODGroup mLodGroup;

		void OnEnable() {
			// Subscribing here and unsubscribing in OnDisable means a disabled or destroyed
			// handler no longer receives setting events.
			Events.SettingChanged += Events_SettingChanged;
		}

		void OnDisable() {
			Events.SettingChanged -= Events_SettingChanged;
		}

		void Start() {
			mLodGroup = GetComponent<LODGroup>();
			SetLodFromSettings();
		}

		private void SetLodFromSettings() {
			var settings = Nebula.Unity.UserSettings.instance;
			if (settings != null && mLodGroup) {			
				var lods = mLodGroup.GetLODs();
				if (lods != null && lods.Length > 0) {
					// GetLODs returns an array of LOD structs, so the edit to level 0 only takes
					// effect once the array is passed back through SetLODs.
					lods[0].screenRelativeTransitionHeight = settings.lodScreenHeight;
					mLodGroup.SetLODs(lods);
				}
			}
		}

		void Events_SettingChanged(string key, float value) {
			if (key == "kLODDistance") {
				SetLodFromSettings();
			}
		}
	}

}
