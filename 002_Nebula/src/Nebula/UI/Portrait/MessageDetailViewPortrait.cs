using Nebula.UI.Base;

namespace Nebula.UI.Portrait
{
    /// <summary>
    /// The portrait mail message panel, shown for the mail box whose selected message it reads;
    /// it follows the mail box's updates, and its actions toggle opens the message actions.
    /// </summary>
    public class MessageDetailViewPortrait : MessageDetailViewBase
    {
        public override void Setup(object objData)
        {
            mailBox = objData as ReadMailViewBase;
            UpdateDetail();
        }

        public override void OnEnable()
        {
            Events.MailBoxUpdated += UpdateDetail;
        }

        public override void OnDisable()
        {
            Events.MailBoxUpdated -= UpdateDetail;
        }

        public void OnCloseButton()
        {
            MainCanvas.Get.Destroy(CanvasPanelType.PortraitMailMessageDetailView);
        }
    }
}
