/*
 * Fills the mailbox action bar from the message detail view's state. With no message, all buttons
 * are cleared. With a message but no selected attachment, only delete is offered, behind a
 * confirmation box. With a selected attachment, delete and take-attachment are offered. Each
 * action sends its request through the SelectCharacterGame instance using the current message id.
 */
namespace Nebula.UI
{
    using Game.Space;
    using Nebula.Mmo.Games;
    using UnityEngine.Events;

    public class MailBoxActions : BaseActions
    {
        public MessageDetailView messageView;

        bool mResourceLoaded;
        string mStrResDeleteMessage;
        string mStrTakeAttachment;
        string mStrDeleteMessageWarning;
        string mStrYes;
        string mStrNo;

        void LoadResources()
        {
            if (mResourceLoaded)
                return;
            mResourceLoaded = true;
            mStrResDeleteMessage = this.ResourceString("del_msg");
            mStrTakeAttachment = this.ResourceString("take_attach");
            mStrDeleteMessageWarning = this.ResourceString("delete_mail_warning");
            mStrYes = this.ResourceString("yes");
            mStrNo = this.ResourceString("no");
        }

        public void UpdateButtons()
        {
            LoadResources();
            // Three independent checks on the same two fields, so exactly one branch applies on
            // each call.
            if (messageView.currentMessage == null)
            {
                DeactivateFrom(0);
            }
            if (messageView.currentMessage != null && messageView.selected == null)
            {
                SetButton(0, mStrResDeleteMessage, () => {
                    MessageBoxView.CreaseSimpleTwoButton(string.Empty, mStrDeleteMessageWarning, mStrYes, () =>
                    {
                        // The lambda reads currentMessage when pressed, not when built, so it
                        // deletes whatever message is current at that moment.
                        SelectCharacterGame.Instance().DeleteMailMessage(messageView.currentMessage.id);
                    }, mStrNo, () => { });
                });
                // Hides the take-attachment slot that a previous state with a selection may have
                // filled.
                DeactivateFrom(1);
            }
            if (messageView.currentMessage != null && messageView.selected != null)
            {
                SetButton(0, mStrResDeleteMessage, () => {
                    // When an attachment is selected, confirmation is asked only if the message
                    // still lists attachments; otherwise deletion is sent at once.
                    if (messageView.currentMessage.attachments.Count > 0)
                    {
                        MessageBoxView.CreaseSimpleTwoButton(string.Empty, mStrDeleteMessageWarning, mStrYes, () =>
                        {
                            SelectCharacterGame.Instance().DeleteMailMessage(messageView.currentMessage.id);
                        }, mStrNo, () => { });
                    }
                    else
                    {
                        SelectCharacterGame.Instance().DeleteMailMessage(messageView.currentMessage.id);
                    }
                });
                // Both the message id and the selected attachment id are read at press time.
                SetButton(1, mStrTakeAttachment, () => { SelectCharacterGame.Instance().TakeAttachment(messageView.currentMessage.id, messageView.selected.id); });
            }
        }
    }
}
