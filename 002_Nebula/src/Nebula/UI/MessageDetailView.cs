/*
 * Mail detail view that also shows the selected attachment in an inventory detail panel and
 * refreshes the mailbox action buttons.
 */
using UnityEngine;
using Nebula.Client.Mail;
using Nebula.Client.Inventory;
using Nebula.UI.Base;

namespace Nebula.UI {
	public class MessageDetailView : MessageDetailViewBase {
		public InventoryItemDetailView attachmentDetailView;
		public MailBoxActions actions;

		protected override void UpdateActions()
		{
			actions.UpdateButtons();
		}

		public override void SetSelectedAttachment(MailAttachment attachment)
		{
			base.SetSelectedAttachment(attachment);
			if (selected != null) {
				// The inventory entry is built from the attachment's object hash and count; a null
				// selection clears the panel.
				attachmentDetailView.SetDetail(new ClientInventoryItem(InventoryObjectInfoFactory.Get(selected.objectHash), selected.count));
			}
			else {
				attachmentDetailView.SetDetail(null);
			}
		}
	}
}
