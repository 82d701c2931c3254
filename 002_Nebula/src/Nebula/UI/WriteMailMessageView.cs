/*
 * Button handlers that forward send and clear clicks to the base class.
 */
using UnityEngine;
using Nebula.UI.Base;

namespace Nebula.UI {
	public class WriteMailMessageView : WriteMailMessageViewBase {

		public void OnSendButtonClicked() {
			SendMailMessage();
		}
		
		public void OnClearButtonClicked() {
			ClearMessage();
		}
	}
}
