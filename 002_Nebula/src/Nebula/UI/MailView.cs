/*
 * Mail window header. It shows the player's credits, refreshed on enable and whenever credits are
 * added or the store updates, and keeps the mailbox and write-mail panels in step with their
 * toggles.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Nebula.UI {
	public class MailView : MonoBehaviour {
		public Toggle mailBoxToggle;
		public Toggle writeMailToggle;

		public GameObject mailBox;
		public GameObject writeMail;

		public Text playerCreditsCount;

		void OnEnable() {
			Events.CreditsAdded += Events_CreditsAdded;
			Events.PlayerStoreUpdated += Events_PlayerStoreUpdated;
			UpdateCredits();
		}
		
		void OnDisable() {
			Events.CreditsAdded -= Events_CreditsAdded;
			Events.PlayerStoreUpdated -= Events_PlayerStoreUpdated;
		}

		void Events_PlayerStoreUpdated () {
			UpdateCredits();
		}

		void Events_CreditsAdded (int obj) {
			UpdateCredits();
		}

		void UpdateCredits() {
			// The credit label is left empty while no store data is loaded.
			if (GameData.instance.store != null) {
				playerCreditsCount.text = GameData.instance.store.credits.ToString();
			}
			else {
				playerCreditsCount.text = string.Empty;
			}
		}

		public void OnMailBoxToggle() {
			// The activeSelf checks make SetActive run only when the panel's state must change.
			if (mailBoxToggle.isOn) {
				if (!mailBox.gameObject.activeSelf) {
					mailBox.gameObject.SetActive(true);
				}
			}
			else {
				if (mailBox.gameObject.activeSelf) {
					mailBox.gameObject.SetActive(false);
				}
			}
		}

		public void OnWriteMailToggle() {
			if (writeMailToggle.isOn) {
				if (!writeMail.gameObject.activeSelf) {
					writeMail.gameObject.SetActive(true);
				}
			}
			else {
				if (writeMail.gameObject.activeSelf) {
					writeMail.gameObject.SetActive(false);
				}
			}
		}
	}
}
