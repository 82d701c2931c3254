/*
 * Menu HUD panel that toggles the chat panel, destroying it if it exists and showing it otherwise,
 * and reads the local player's damage-ignore flag.
 */
using Game.Space;
using Nebula.Keyboard;
using UnityEngine;

using Nebula.Mmo.Games;

namespace Nebula.UI
{
	public class MenuHUDView : BaseView
	{
		public MenuHUDView()
		{

		}

		bool PlayerNotGod()
        {
			var damagable = NetworkGame.player.damagable;
			if (damagable == null)
				return false;

			return damagable.ignoreDamage;
		}

		public void OnChatButton()
		{
			if(Singleton<MainCanvas>.Get.Exists(CanvasPanelType.ChatView))
            {
				Singleton<MainCanvas>.Get.Destroy(CanvasPanelType.ChatView);
			}else
            {
                Singleton<MainCanvas>.Get.Show(CanvasPanelType.ChatView, null);
			}
		}
	}
}
