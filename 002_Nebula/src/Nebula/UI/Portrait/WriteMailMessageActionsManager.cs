/*
 * Fills the HUD action buttons of a mail-writing view with send and clear; each calls the view,
 * then closes the action panel. A failed data check or a source of another type closes the panel
 * at once.
 */
using Nebula.UI.Base;
using UnityEngine.UI;

namespace Nebula.UI.Portrait
{
    /// <summary>
    /// Actions of the mail writing view: send the message, or clear it.
    /// </summary>
    public class WriteMailMessageActionsManager : BaseItemActionsManager
    {
        public WriteMailMessageActionsManager(Button[] buttons, HudActionsView.Data data)
            : base(buttons, data)
        {
        }

        public override void Setup()
        {
            // The as-cast gives null when the source is another view type, so that case takes the
            // same path as a failed data check.
            var view = CheckData() ? data.source as WriteMailMessageViewBase : null;
            if (view == null)
            {
                DeactivateFrom(0);
                CloseSelf();
                return;
            }

            StartIndex();
            SetButton(current, NRes.Get.strings.Get("s_send"), () =>
            {
                view.SendMailMessage();
                CloseSelf();
            });
            Next();
            SetButton(current, NRes.Get.strings.Get("s_clear"), () =>
            {
                view.ClearMessage();
                CloseSelf();
            });
            DeactivateNext();
        }
    }
}
