/*
 * Keeps a list of mail message rows in step with the mailbox held in GameData. OnEnable subscribes
 * to mailbox updates, then asks for the mail and resets the message count. Each update builds a
 * change list: an update for each message that already has a row, an add for each new message, and
 * a remove for each row whose id is no longer in the mailbox. It applies that list, then resolves
 * the selection again by id. This base class only stores the selection in SetDetails; derived
 * classes override it to show the message.
 */
using Nebula.Client.Mail;
using Nebula.Mmo.Games;
using System.Collections.Generic;
using UnityEngine;

namespace Nebula.UI.Base
{
    public class ReadMailViewBase : MonoBehaviour
    {
        public GameObject mailMessageViewPrefab;
        public Transform content;

        /// <summary>
        /// Rows are matched to messages by id, never by reference.
        /// </summary>
        private readonly List<MailMessageView> mViews = new List<MailMessageView>();
        /// <summary>
        /// Scratch list reused by each UpdateViews call and cleared at its start.
        /// </summary>
        private readonly List<ObjectChange<MailMessage>> mChanges = new List<ObjectChange<MailMessage>>();

        public MailMessage selected { get; private set; }

        public virtual void OnEnable()
        {
            // The handler is attached before the requests are made, so an update raised while they
            // run is still handled.
            Events.MailBoxUpdated += Events_MailBoxUpdated;
            SelectCharacterGame.Instance().GetMails();
            SelectCharacterGame.Instance().ResetMailMessageCount();
        }

        public virtual void OnDisable()
        {
            Events.MailBoxUpdated -= Events_MailBoxUpdated;
        }

        private void Events_MailBoxUpdated()
        {
            UpdateViews();
        }

        public void UpdateViews()
        {
            mChanges.Clear();

            foreach (var item in GameData.instance.mailBox.messages)
            {
                if (ContainsView(item.Value))
                {
                    mChanges.Add(new ObjectChange<MailMessage> { ChangeType = ChangeType.UPDATE, TargetObject = item.Value });
                }
                else
                {
                    // ChangeType is left unset and takes the enum's default value; HandleChanges
                    // creates a row for it only when that default is ADD.
                    mChanges.Add(new ObjectChange<MailMessage> { TargetObject = item.Value });
                }
            }

            foreach (var item in mViews)
            {
                // The dictionary is checked by the row's message id, so its keys must equal
                // message ids.
                if (!GameData.instance.mailBox.messages.ContainsKey(item.message.id))
                {
                    mChanges.Add(new ObjectChange<MailMessage> { ChangeType = ChangeType.REMOVE, TargetObject = item.message });
                }
            }

            HandleChanges();

            // If a row still carries the selected id, SetDetails gets that row's message object,
            // which UpdateMessage has just refreshed; otherwise the selection is cleared.
            // SetDetails is called on every path, so an override always redraws.
            if (selected != null)
            {
                if (ContainsView(selected))
                {
                    int count = mViews.FindIndex(v => v.message.id == selected.id);
                    SetDetails(mViews[count].message);
                }
                else
                {
                    SetDetails(null);
                }
            }
            else
            {
                SetDetails(null);
            }
        }

        private void HandleChanges()
        {
            foreach (var item in mChanges)
            {
                switch (item.ChangeType)
                {
                    case ChangeType.ADD:
                        Add(item);
                        break;
                    case ChangeType.REMOVE:
                        Remove(item);
                        break;
                    case ChangeType.UPDATE:
                        UpdateMessage(item);
                        break;
                }
            }
        }

        private void Add(ObjectChange<MailMessage> change)
        {
            var view = Instantiate(mailMessageViewPrefab);
            var messageView = view.GetComponent<MailMessageView>();

            messageView.SetItem(change.TargetObject);
            messageView.transform.SetParent(content, false);
            // Joining the content's ToggleGroup keeps at most one row toggle on at a time.
            messageView.messageToggle.group = content.GetComponent<UnityEngine.UI.ToggleGroup>();
            messageView.SetMailBox(this);

            mViews.Add(messageView);
        }

        private void Remove(ObjectChange<MailMessage> change)
        {
            int index = mViews.FindIndex(v => v.message.id == change.TargetObject.id);

            if (index >= 0)
            {
                var view = mViews[index];
                mViews.RemoveAt(index);
                Destroy(view.gameObject);

                // Clears the details when the removed row was the selected one.
                if (selected != null && selected.id == change.TargetObject.id)
                {
                    SetDetails(null);
                }
            }
        }

        private void UpdateMessage(ObjectChange<MailMessage> change)
        {
            int index = mViews.FindIndex(v => v.message.id == change.TargetObject.id);

            if (index >= 0)
            {
                // Rebinds the existing row to the newer object with the same id rather than
                // recreating the row.
                mViews[index].SetItem(change.TargetObject);
            }
        }

        private bool ContainsView(MailMessage message)
        {
            int count = mViews.FindIndex(v => v.message.id == message.id);
            return count >= 0;
        }

        /// <summary>
        /// UpdateViews reads selected after calling this, so an override that skips this base call
        /// leaves the selection out of date.
        /// </summary>
        public virtual void SetDetails(MailMessage message)
        {
            this.selected = message;
        }
    }
}
