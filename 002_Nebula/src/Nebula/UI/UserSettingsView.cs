/*
 * A modal settings window that switches between tab panels with four toggles and passes Apply and
 * Revert on to them. Only an active tab receives Apply or Revert, and Apply then saves the user
 * settings when the engine exists. Each tab reloads from the settings in its own OnEnable, so
 * unapplied edits are lost when the user switches away and back.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Space;
using Nebula.Keyboard;

namespace Nebula.UI
{
	public class UserSettingsView : BaseView, IModalView
	{
		public Toggle performanceToggle;
		public Toggle audioToggle;
		public Toggle gameToggle;
		public Toggle uiToggle;

		public BaseSettingTab[] tabs;

		public override void Setup(object objData)
		{
			base.Setup(objData);

			// The first three handlers ignore the state they are passed and read their toggle;
			// OnUIToggle uses the state directly. In every case, only a toggle turning on opens a
			// tab.
			performanceToggle.SetSingleListener((ison) =>OnPerformanceToggle());
			audioToggle.SetSingleListener((ison) => OnAudioToggle());
			gameToggle.SetSingleListener((ison) => OnGameToggle());
			uiToggle.SetSingleListener(OnUIToggle);
		}

		public void OnCloseButton()
		{
			MainCanvas.Get.Destroy(CanvasPanelType.UserSettings);
		}

		public void OnApplyButton()
		{
			foreach (var tab in tabs)
			{
				if (tab.gameObject.activeSelf)
				{
					tab.Apply();
				}
			}

			if (MmoEngine.Get)
				MmoEngine.Get.userSettings.Save();
		}

		public void OnRevertButton()
		{
			foreach (var tab in tabs)
			{
				if (tab.gameObject.activeSelf)
				{
					tab.Revert();
				}
			}
		}

		public void OnPerformanceToggle()
		{
			if (performanceToggle.isOn)
			{
				ShowTab(BaseSettingTab.SettingTabType.Performance);
			}
		}

		public void OnAudioToggle()
		{
			if (audioToggle.isOn)
			{
				ShowTab(BaseSettingTab.SettingTabType.Audio);
			}
		}

		public void OnGameToggle()
		{
			if (gameToggle.isOn)
			{
				ShowTab(BaseSettingTab.SettingTabType.Game);
			}
		}

		public void OnUIToggle(bool isOn)
		{
			if (isOn)
			{
				ShowTab(BaseSettingTab.SettingTabType.UI);
			}
		}

		/// <summary>
		/// Activates tabs whose tabType matches and deactivates the rest, calling SetActive only
		/// when the state differs.
		/// </summary>
		void ShowTab(BaseSettingTab.SettingTabType tabType)
		{
			foreach (var tab in tabs)
			{
				if (tab.tabType == tabType)
				{
					if (!tab.gameObject.activeSelf) tab.gameObject.SetActive(true);
				}
				else
				{
					if (tab.gameObject.activeSelf) tab.gameObject.SetActive(false);
				}
			}
		}

		public void OnCommand(KeyboardCommand command)
		{
			if (command.code == KeyCode.Escape)
			{
				OnCloseButton();
			}
		}
	}

}
