/*
 * Collects a recipient login, title, body and selected attachments from the form, then sends them
 * through SelectCharacterGame with the station inventory as the item source. While enabled, it
 * listens for MailMessageSended and clears the form after a successful send. Value-changed
 * handlers trim the title and body to fixed lengths and filter the login as it is typed.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections.Generic;

using Common;
using Game.Space;

using Nebula.Mmo.Games;
using Nebula.Client.Inventory;

namespace Nebula.UI.Base
{
	public class WriteMailMessageViewBase : MonoBehaviour
	{
		public InputField receiverLoginText;
		public InputField messageTitleText;
		public InputField messageBodyText;
		public AttachItemView[] attachments;

		protected string mLogin;
		protected string mMessageTitle;
		protected string mMessageBody;

		/// <summary>
		/// Holds attachment counts by item id; SendMailMessage reads them and ClearMessage empties
		/// them.
		/// </summary>
		private readonly AttachmentCollection mAttachedItems = new AttachmentCollection();

		public AttachmentCollection attachedItems
		{
			get { return mAttachedItems; }
		}

		public virtual void OnEnable()
		{
			// Paired with the unsubscribe in OnDisable, so a disabled form does not react to send
			// results.
			Events.MailMessageSended += Events_MailMessageSended;
		}

		public virtual void OnDisable()
		{
			Events.MailMessageSended -= Events_MailMessageSended;
		}

		private void Events_MailMessageSended(bool status)
		{
			if(status)
			{
				ClearMessage();
			}
		}

		public void ClearMessage()
		{
			// The recipient login is left in place, so it can be reused for the next message.
			messageBodyText.text = string.Empty;
			messageTitleText.text = string.Empty;

			foreach(var attach in attachments) 
			{
				attach.ResetSelected();
			}

			mMessageTitle = string.Empty;
			mMessageBody = string.Empty;

			attachedItems.Clear();
		}

		public void SendMailMessage()
		{
			// An invalid login is only logged, and nothing is sent.
			if(!CheckLogin(receiverLoginText.text)) 
			{
				Debug.Log( string.Format("invalid login = {0}", receiverLoginText.text).Color("orange") );
				return;
			}

			mLogin = receiverLoginText.text;
			mMessageTitle = messageTitleText.text;
			mMessageBody = messageBodyText.text;

			var items = new List<IDCountPair>();
			foreach(var att in attachments) 
			{
				if(att.selected == null)
				{
					continue;
				}

				// A slot counts only when it has a selected item and a positive count in
				// attachedItems. For example, a slot whose item has count 0 is skipped.
				var itemCount = attachedItems.GetCount(att.selected.Object.Id);

				if(itemCount <= 0)
				{
					continue;
				}

				Debug.Log(string.Format("sended attachment count = {0}", itemCount));

				items.Add(
					new IDCountPair{ID = att.selected.Object.Id, count = itemCount} 
				);
			}

			SelectCharacterGame.Instance().WriteMailMessage(mLogin, mMessageTitle, mMessageBody, InventoryType.Station, items.ToArray());
		}

		public void OnBodyValueChanged()
		{
			// Caps the body at 1000 characters, so a 1005-character paste keeps its first 1000.
			if(messageBodyText.text.Length > 1000)
			{
				messageBodyText.text = messageBodyText.text.Substring(0, 1000);
			}
		}

		public void OnTitleValueChanged()
		{
			if(messageTitleText.text.Length > 144)
			{
				// Caps the title at 144 characters in the same way.
				messageTitleText.text = messageTitleText.text.Substring(0, 144);
			}
		}

		public void OnInputLoginValueChanged()
		{
			receiverLoginText.text = LoginView.FilterLoginString(receiverLoginText.text);
		}

		public static bool CheckLogin(string loginText)
		{
			string message;
			// The validation message is discarded, and only the result is returned.
			return LoginView.CheckLoginString(loginText, out message);
		}
	}
}
