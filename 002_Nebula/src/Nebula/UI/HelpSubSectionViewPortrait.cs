namespace Nebula.UI
{
    using Game.Space;
    using Nebula.Keyboard;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// The portrait panel that shows the text of one help sub-section (the setup data); the close
    /// button or Escape closes it.
    /// </summary>
    public class HelpSubSectionViewPortrait : BaseView, IModalView
    {
        public Text contentText;
        public Button closeButton;

        public override void Setup(object objData)
        {
            contentText.text = objData as string;
            closeButton.SetSingleListener(() => Singleton<MainCanvas>.Get.Destroy(CanvasPanelType.HelpSubSectionViewPortrait));
        }

        public void OnCommand(KeyboardCommand command)
        {
            if (command.code == KeyCode.Escape)
            {
                closeButton.SubmitMe();
            }
        }
    }
}
