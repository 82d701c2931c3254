/*
 * Shows the message currently selected in a mail box view: its title, date and body, one
 * instantiated view per attachment, and which attachment the user has picked. UpdateDetail is the
 * entry point. It compares the mail box's selection with the message it last showed, then clears
 * everything, rebuilds from scratch, or diffs the attachments against the existing views. In the
 * diff case, changes are first gathered into a list and then applied by HandleChanges. Subclasses
 * override UpdateActions, which runs after every selection or content change, to refresh their
 * action controls.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using Nebula.Client.Mail;

namespace Nebula.UI.Base
{
    public class MessageDetailViewBase : BaseView
    {
        /// <summary>
        /// Source of the selection; UpdateDetail dereferences its selected property with no null
        /// check, so this must be assigned before UpdateDetail is called.
        /// </summary>
        public ReadMailViewBase mailBox;

        /// <summary>
        /// Instantiated once per attachment; the prefab must carry a MailAttachmentView component
        /// whose selectToggle can join the content's ToggleGroup.
        /// </summary>
        public GameObject attachmentViewPrefab;

        public Text titleText;
        public Text dateText;

        public Text bodyText;

        /// <summary>
        /// Attachment picked in the list; reset to null whenever another message is shown, the view
        /// is cleared, or the selected attachment's view is removed.
        /// </summary>
        public MailAttachment selected { get; private set; }

        public Transform content;

        /// <summary>
        /// Message last rendered; compared by id with the mail box selection to choose between
        /// diffing and rebuilding.
        /// </summary>
        private MailMessage mCurrentMessage;
        public MailMessage currentMessage { get { return mCurrentMessage; } }

        /// <summary>
        /// Attachment views in creation order, matched to attachments by id rather than by
        /// reference.
        /// </summary>
        private readonly List<MailAttachmentView> mViews = new List<MailAttachmentView>();
        /// <summary>
        /// Scratch list reused by each pass; it is cleared before refilling so entries from an
        /// earlier pass are never applied twice.
        /// </summary>
        private readonly List<ObjectChange<MailAttachment>> mChanges = new List<ObjectChange<MailAttachment>>();

        /// <summary>
        /// Runs after every selection or content change so overriding classes can refresh their
        /// buttons; it is empty here.
        /// </summary>
        protected virtual void UpdateActions()
        {
        }

        public virtual void OnEnable()
        {
        }

        public virtual void OnDisable()
        {
        }

        public void UpdateDetail()
        {
            // With nothing selected in the mail box, all text is blanked and every attachment view
            // is destroyed.
            if (mailBox.selected == null)
            {
                Clear();
                return;
            }

            // A different message, or the first one, was selected, so everything is rebuilt
            // instead of diffed.
            if (mCurrentMessage == null || mCurrentMessage.id != mailBox.selected.id)
            {
                FillNew();
                return;
            }

            if (mCurrentMessage.id == mailBox.selected.id)
            {
                mChanges.Clear();
                // The id is the same, but the reference is replaced so later reads see the mail
                // box's latest copy of the message.
                mCurrentMessage = mailBox.selected;

                foreach (var pair in mCurrentMessage.attachments)
                {
                    if (ContainsView(pair.Value))
                    {
                        mChanges.Add(new ObjectChange<MailAttachment>
                        {
                            ChangeType = ChangeType.UPDATE,
                            TargetObject = pair.Value
                        });
                    }
                    else
                    {
                        // ChangeType is left at its default; HandleChanges builds a view for this
                        // attachment only if that default is ADD.
                        mChanges.Add(new ObjectChange<MailAttachment>
                        {
                            TargetObject = pair.Value
                        });
                    }
                }

                // Views whose attachment id is no longer a key of the message's attachments are
                // queued for removal. They are only queued here because Remove deletes from
                // mViews, and the list must not change while it is being enumerated.
                foreach (var view in mViews)
                {
                    if (!mCurrentMessage.attachments.ContainsKey(view.attachment.id))
                    {
                        mChanges.Add(new ObjectChange<MailAttachment>
                        {
                            ChangeType = ChangeType.REMOVE,
                            TargetObject = view.attachment
                        });
                    }
                }


                // Applies the queued changes, then lets subclasses update their actions for the
                // possibly changed attachment set.
                HandleChanges();
                UpdateActions();
            }
        }

        /// <summary>
        /// Public so attachment views can report a click; every call, including one with null,
        /// reruns UpdateActions.
        /// </summary>
        public virtual void SetSelectedAttachment(MailAttachment attachment)
        {
            selected = attachment;
            UpdateActions();
        }


        private void HandleChanges()
        {
            foreach (var change in mChanges)
            {
                switch (change.ChangeType)
                {
                case ChangeType.REMOVE:
                    Remove(change.TargetObject);
                    break;
                case ChangeType.ADD:
                    CreateNewAttachmentView(change.TargetObject);
                    break;
                case ChangeType.UPDATE:
                    // UPDATE entries leave the existing view as it is.
                    break;
                }
            }
        }

        private void Clear()
        {
            mCurrentMessage = null;

            titleText.text = string.Empty;
            dateText.text = string.Empty;
            bodyText.text = string.Empty;

            ClearAttachmentViewList();
            mChanges.Clear();

            // Dropping the selection here means selected never refers to an attachment of a
            // message that is no longer shown.
            SetSelectedAttachment(null);
            UpdateActions();
        }

        private void FillNew()
        {
            mChanges.Clear();
            mCurrentMessage = mailBox.selected;

            titleText.text = mCurrentMessage.title;
            dateText.text = mCurrentMessage.time.ToString();
            bodyText.text = mCurrentMessage.body;

            // Views of the previous message are destroyed before the new ones are built; Unity
            // removes destroyed objects at the end of the frame, while the list is emptied at
            // once.
            ClearAttachmentViewList();

            foreach (var pair in mCurrentMessage.attachments)
            {
                CreateNewAttachmentView(pair.Value);
            }

            SetSelectedAttachment(null);

            UpdateActions();
        }

        private void CreateNewAttachmentView(MailAttachment attachment)
        {
            GameObject obj = Instantiate(attachmentViewPrefab);
            MailAttachmentView newView = obj.GetComponent<MailAttachmentView>();

            newView.SetItem(attachment);
            // worldPositionStays is false, so the view keeps its prefab-local layout under content
            // instead of preserving its world position.
            newView.transform.SetParent(content, false);
            // Joining the content's ToggleGroup keeps at most one attachment toggle on at a time.
            newView.selectToggle.group = content.GetComponent<ToggleGroup>();
            newView.SetMessageView(this);

            mViews.Add(newView);
        }

        private void Remove(MailAttachment attachment)
        {
            int index = mViews.FindIndex(v => v.attachment.id == attachment.id);

            if (index >= 0)
            {
                MailAttachmentView view = mViews[index];

                mViews.RemoveAt(index);

                Destroy(view.gameObject);

                // If the removed attachment was the selected one, the selection is cleared so it
                // does not refer to a destroyed view.
                if (selected != null && selected.id == attachment.id)
                {
                    SetSelectedAttachment(null);
                }
            }
        }

        private void UpdateAttachment(MailAttachment attachment)
        {
            int index = mViews.FindIndex(v => v.attachment.id == attachment.id);

            if (index >= 0)
            {
                mViews[index].SetItem(attachment);

                // When the ids match, selected is replaced with the new attachment object, which
                // also reruns UpdateActions.
                if (selected != null && selected.id == attachment.id)
                {
                    SetSelectedAttachment(attachment);
                }
            }
        }

        private void ClearAttachmentViewList()
        {
            foreach (var view in mViews)
            {
                Destroy(view.gameObject);
            }

            mViews.Clear();
        }

        /// <summary>
        /// Linear search by id; a diff of n attachments against n views therefore costs about n²
        /// comparisons.
        /// </summary>
        private bool ContainsView(MailAttachment attachment)
        {
            int index = mViews.FindIndex(v => v.attachment.id == attachment.id);
            return index >= 0;
        }
    }
}
