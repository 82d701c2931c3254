/*
 * The static helpers pack the caption, text, button titles and actions into Data and have
 * MainCanvas show the MessageBox panel with it. Setup then fills the panel from that Data. Whether
 * cancelAction is set decides if the second button appears. Each button first destroys the panel
 * and then runs its action.
 */
using System;
using Game.Space;
using UnityEngine.UI;

namespace Nebula.UI
{
    /// <summary>
    /// The message box panel: a caption, a text and one or two buttons. A button runs its action
    /// and closes the box.
    /// </summary>
    public class MessageBoxView : BaseView
    {
        public Text captionText;
        public Text contentText;
        public Button okButton;
        public Text okButtonText;
        public Button cancelButton;
        public Text cancelButtonText;

        /// <summary>
        /// Data travels to Setup as a plain object through MainCanvas.Show. A null cancelAction
        /// makes a one-button box.
        /// </summary>
        public class Data
        {
            public string caption;
            public string content;
            public string okTitle;
            public Action okAction;
            public string cancelTitle;
            public Action cancelAction;
        }

        public static void CreateSimple(string caption, string content, string okTitle, Action okAction)
        {
            Show(new Data { caption = caption, content = content, okTitle = okTitle, okAction = okAction });
        }

        /// <summary>
        /// The second button shows only if cancelAction is not null, so callers wanting a No button
        /// that does nothing pass an empty lambda.
        /// </summary>
        public static void CreaseSimpleTwoButton(string caption, string content, string okTitle, Action okAction, string cancelTitle, Action cancelAction)
        {
            Show(new Data { caption = caption, content = content, okTitle = okTitle, okAction = okAction, cancelTitle = cancelTitle, cancelAction = cancelAction });
        }

        private static void Show(Data data)
        {
            Singleton<MainCanvas>.Get.Show(CanvasPanelType.MessageBox, data);
        }

        public override void Setup(object objData)
        {
            // Any object other than Data leaves the texts and listeners from the previous Setup in
            // place.
            var data = objData as Data;
            if (data == null)
            {
                return;
            }
            captionText.text = data.caption;
            contentText.text = data.content;
            okButtonText.text = data.okTitle;
            okButton.SetSingleListener(() => Close(data.okAction));
            // A cancel title given without a cancel action still hides the cancel button.
            bool twoButtons = data.cancelAction != null;
            cancelButton.gameObject.SetActive(twoButtons);
            if (twoButtons)
            {
                cancelButtonText.text = data.cancelTitle;
                cancelButton.SetSingleListener(() => Close(data.cancelAction));
            }
        }

        private void Close(Action action)
        {
            // The box closes before the action runs; a null action only closes it.
            Singleton<MainCanvas>.Get.Destroy(CanvasPanelType.MessageBox);
            if (action != null)
            {
                action();
            }
        }
    }
}
