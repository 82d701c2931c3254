/*
 * Works on the message selected in the ReadMailViewBase passed as source. Read opens the detail
 * panel, which receives the mail box itself. Delete always asks for a confirmation first.
 */
using Nebula.Mmo.Games;
using Nebula.UI.Base;
using UnityEngine.UI;

namespace Nebula.UI.Portrait
{
    /// <summary>
    /// Actions for the message selected in the mail box: read it in the detail panel, or delete it
    /// after a confirmation.
    /// </summary>
    public class ReadMailMessageActionsManager : BaseItemActionsManager
    {
        public ReadMailMessageActionsManager(Button[] buttons, HudActionsView.Data data)
            : base(buttons, data)
        {
        }

        public override void Setup()
        {
            // A missing or mistyped source gives a null mail box and so a null message.
            var mailBox = CheckData() ? data.source as ReadMailViewBase : null;
            var message = mailBox == null ? null : mailBox.selected;
            if (message == null)
            {
                // Every button is hidden and the panel closes when no message is selected.
                DeactivateFrom(0);
                CloseSelf();
                return;
            }

            StartIndex();
            SetButton(current, HudUtils.instance.mStrResRead, () =>
            {
                // The detail panel gets the mail box, not the message, and reads its selected
                // message from it.
                MainCanvas.Get.Show(CanvasPanelType.PortraitMailMessageDetailView, mailBox);
                CloseSelf();
            });
            Next();
            SetButton(current, HudUtils.instance.mStrResDeleteMessage, () =>
            {
                // Unlike the detail panel's delete, this one is confirmed even when the message
                // has no attachments.
                MessageBoxView.CreaseSimpleTwoButton(string.Empty, HudUtils.instance.mStrDeleteMessageWarning,
                    HudUtils.instance.mStrYes, () => SelectCharacterGame.Instance().DeleteMailMessage(message.id),
                    HudUtils.instance.mStrNo, () => { });
                // The actions panel closes before the user answers the box.
                CloseSelf();
            });
            DeactivateNext();
        }
    }
}
