/*
 * Read-mail view that refreshes its linked detail panel after the base class has applied a
 * message.
 */
namespace Nebula.UI
{
    using UI.Base;

    public class MailBoxView : ReadMailViewBase
    {
        public MessageDetailView messageDetailView;

        public override void SetDetails(MailMessage message)
        {
            base.SetDetails(message);
            messageDetailView.UpdateDetail();
        }
    }
}
