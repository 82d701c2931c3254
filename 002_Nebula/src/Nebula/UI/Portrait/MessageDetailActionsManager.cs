/*
 * Works on the currentMessage of the MessageDetailViewBase passed as source. Delete is always the
 * first button. A take-attachment button follows only when an attachment is selected in that view.
 */
using Nebula.Mmo.Games;
using Nebula.UI.Base;
using UnityEngine.UI;

namespace Nebula.UI.Portrait
{
    /// <summary>
    /// Actions for the message shown in the detail panel: delete it (confirmed while attachments
    /// remain) and, with an attachment selected, move that attachment to the station.
    /// </summary>
    public class MessageDetailActionsManager : BaseItemActionsManager
    {
        public MessageDetailActionsManager(Button[] buttons, HudActionsView.Data data)
            : base(buttons, data)
        {
        }

        public override void Setup()
        {
            // If the source is missing or of another type, view is null and this falls into the
            // no-message branch below.
            var view = CheckData() ? data.source as MessageDetailViewBase : null;
            var message = view == null ? null : view.currentMessage;
            if (message == null)
            {
                // With no message to act on, every button is hidden and the panel closes.
                DeactivateFrom(0);
                CloseSelf();
                return;
            }

            StartIndex();
            SetButton(current, HudUtils.instance.mStrResDeleteMessage, () =>
            {
                // A confirmation is asked only while attachments remain; a message with none is
                // deleted at once.
                if (message.attachments.Count > 0)
                {
                    MessageBoxView.CreaseSimpleTwoButton(string.Empty, HudUtils.instance.mStrDeleteMessageWarning,
                        HudUtils.instance.mStrYes, () => SelectCharacterGame.Instance().DeleteMailMessage(message.id),
                        HudUtils.instance.mStrNo, () => { });
                }
                else
                {
                    SelectCharacterGame.Instance().DeleteMailMessage(message.id);
                }
                // The actions panel closes right away, whether or not the confirmation box is
                // showing.
                CloseSelf();
            });
            // The attachment is captured when the buttons are built, so a later change of
            // selection does not change what the button takes.
            var attachment = view.selected;
            if (attachment != null)
            {
                Next();
                SetButton(current, HudUtils.instance.mStrTakeAttachment, () =>
                {
                    // The request names both the message and the attachment.
                    SelectCharacterGame.Instance().TakeAttachment(message.id, attachment.id);
                    CloseSelf();
                });
            }
            DeactivateNext();
        }
    }
}
