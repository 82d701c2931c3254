using UnityEngine;
using Game.Space;
using Nebula.Keyboard;
using Nebula.Mmo.Games;

namespace Nebula.UI
{
	/// <summary>
	/// Settings panel process.
	/// </summary>
	public class SettingsPanelProcess : BaseView ,IModalView
	{
		static System.Action kc;

		static System.Action kd;

		/// <summary>
		/// Selects the characters.
		/// </summary>
		public void SelectCharacters()
		{
			Debug.Log("ExitMenu");

			// Exiting needs confirmation. The "no" callback does nothing, so the menu stays open.
			MessageBoxView.CreaseSimpleTwoButton (string.Empty, 
				"exit_menu_warning".ResourceString (this),
			                                     "yes".ResourceString (this),
				() => 
				{
					// On confirm, the order is: close this panel, leave any group, then exit.
					MainCanvas.Get.Destroy(CanvasPanelType.SelectSettings);

					// The player leaves the group only when currently in one.
					if (GameData.instance.group.has)
					{
						SelectCharacterGame.Instance ().ExitGroup ();
					}
					//Так как нет экранов со списком серверов
					//Уходим сразу в логин панель
					MmoEngine.Get.ExitMenu ();
		                        
				},
			                                     "no".ResourceString (this),
				() =>
				{
					return;
				}
	    	);
		}

		/// <summary>
		/// Raises the options button event.
		/// </summary>
		public void OnOptionsButton()
		{
			// The next panel is shown before this one is destroyed.
			MainCanvas.Get.Show(CanvasPanelType.UserSettings);
			MainCanvas.Get.Destroy(CanvasPanelType.SelectSettings);
		}

		/// <summary>
		/// Raises the close button event.
		/// </summary>
		public void OnCloseButton()
		{
			MainCanvas.Get.Destroy(CanvasPanelType.SelectSettings);
		}

		/// <summary>
		/// Raises the feedback button event.
		/// </summary>
		public void OnFeedbackButton()
		{
			MainCanvas.Get.Show(CanvasPanelType.FeedbackView);
			MainCanvas.Get.Destroy(CanvasPanelType.SelectSettings);
		}

		/// <summary>
		/// Raises the command event.
		/// </summary>
		/// <param name='command'>
		/// Command.
		/// </param>
		public void OnCommand(KeyboardCommand command)
		{
			// Escape acts like the close button. Other keys are ignored.
			if (command.code == KeyCode.Escape)
				OnCloseButton();
		}

	}
}
