/*
 * Adds a toggle that opens and collapses the tip view. Show follows the toggle state, and HideAll
 * hides the toggle as well.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Space;
using Nebula.UI.Base;

namespace Nebula.UI {
	public class ContextTips : ContextTipsBase {

		public Toggle toggle;

		public override void SetTip(Data data) {
			if (data != null) {
				// Forcing applies only to a tip whose id differs from the current one, so
				// repeating the same tip does not reopen a view the user collapsed.
				if(mCurrentData == null || mCurrentData.id != data.id) {
					if (data.forceOpenView) {
						toggle.ActivateSelf();
						toggle.isOn = true;
					}
				}
			}
			base.SetTip(data);
		}

		public override void OnEnable() {
			// Clearing first keeps repeated enables from stacking duplicate handlers.
			toggle.onValueChanged.RemoveAllListeners();
			toggle.onValueChanged.AddListener((isOn) => {
				if (isOn) {
					tipView.ActivateSelf();
				} else {
					tipView.DeactivateSelf();
				}
			});
			base.OnEnable();
		}

		protected override void Show() {
			toggle.ActivateSelf();
			if (toggle.isOn) {
				tipView.ActivateSelf();
			} else {
				tipView.DeactivateSelf();
			}
		}

		protected override void HideAll() {
			toggle.DeactivateSelf();
			base.HideAll();
		}

	}
}
