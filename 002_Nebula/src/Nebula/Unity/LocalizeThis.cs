/*
 * On first activation, writes the UI string for stringID into the first Text found on this object
 * or its children.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Nebula.Unity {
	public class LocalizeThis : MonoBehaviour {

		public string stringID;
		private bool mLocalized = false;

		public LocalizeThis() {
		}

		void Start() {
			this.Localize();
		}

		void OnEnable() {
			this.Localize();
		}

		private void Localize() {
			// Start and OnEnable can both run on first activation. Setting the flag first makes
			// the lookup happen once per instance, so an empty stringID or a missing label is
			// never retried.
			if (!mLocalized) {
				mLocalized = true;

				if (!string.IsNullOrEmpty(this.stringID)) {
					var label = this.GetComponentInChildren<Text>();

					if (label) {
						label.text = Nebula.UI.HudUtils.instance.GetUIString(this.stringID);
					}
				}
			}
		}
	}
}
