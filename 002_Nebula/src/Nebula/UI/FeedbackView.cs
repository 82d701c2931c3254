/*
 * Modal panel whose buttons open external community pages in the browser. The close button or an
 * Escape command destroys the panel through the main canvas.
 */
using UnityEngine;
using Nebula.Mmo.Games;
using Nebula.Keyboard;
using Game.Space;

namespace Nebula.UI {
    public class FeedbackView : BaseView, IModalView {
		public void OnCloseButton() {
			MainCanvas.Get.Destroy(CanvasPanelType.FeedbackView);
		}

		public void OnFacebookButton() {
			Application.OpenURL("https://www.facebook.com/examplespacegame");
		}

		public void OnVkontakteButton() {
			Application.OpenURL("https://vk.com/examplespacegame");
		}

		public void OnForumButton() {
			Application.OpenURL("https://www.facebook.com/examplespacegame");
		}

		public void OnCommand(KeyboardCommand command) {
			if(command.code == KeyCode.Escape) {
				OnCloseButton();
			}
		}
	}
}
