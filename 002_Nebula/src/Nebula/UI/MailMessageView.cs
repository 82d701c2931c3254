/*
 * A single row in the mailbox list. SetItem swaps known auction mail keys for localized text,
 * stores the message and fills the labels. Turning the row's toggle on passes the message to the
 * mailbox set by SetMailBox, which shows its details.
 */
using UnityEngine;
using Nebula.Client.Mail;
using UnityEngine.UI;
using Nebula.UI.Base;

namespace Nebula.UI {
	public class MailMessageView : MonoBehaviour {
		public Text senderName;
		public Text dateText;
		public Text titleText;
		public Text attachmentCountText;
		public Toggle messageToggle;

		private MailMessage mMessage;
		private ReadMailViewBase mMailBox;

		public void SetMailBox(ReadMailViewBase mailBox) {
			mMailBox = mailBox;
		}

		void OnEnable() {
			// Listeners are cleared first so that repeated enabling does not stack duplicate
			// handlers.
			messageToggle.onValueChanged.RemoveAllListeners();
			messageToggle.onValueChanged.AddListener(delegate(bool isOn) {
				if (isOn && mMessage != null) {
					mMailBox.SetDetails(mMessage);
				}
			});
		}

		public MailMessage message { get{ return mMessage; } }

		public void SetItem(MailMessage message) {
			// Title and body are checked separately, so one message may have both replaced.
			if (message.title == "s_purchase_auction_item_title") {
				message.ReplaceTitle(this.ResourceString("s_auction_purchase_title"));
			}
			
			if (message.body == "s_purchase_auction_item_body") {
				message.ReplaceBody(this.ResourceString("s_auction_purchase_body"));
			}
			
			if (message.body == "s_auction_return_body") {
				message.ReplaceBody(this.ResourceString("s_auction_return_body"));
			}
			
			if (message.title == "s_auction_return_title") {
				message.ReplaceTitle(this.ResourceString("s_auction_return_title"));
			}				
			mMessage = message;

			senderName.text = message.senderLogin;
			dateText.text = message.time.ToString();
			titleText.text = message.title;		
			// The attachment count is placed into the localized "m_str_att_count" template.
			attachmentCountText.text = string.Format(this.ResourceString("m_str_att_count"), message.attachments.Count);
		}
	}
}
