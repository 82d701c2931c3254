/*
 * A UI settings tab for portrait mode and language, where applying reloads the scene. OnEnable
 * records the stored mode and language and syncs the toggles to them. Apply compares the toggles
 * with that record and, if anything differs, asks the user to confirm. Confirming writes the
 * settings, clears the affected cached resources, destroys the managed singletons and loads the
 * "MAP" scene. Declining restores the toggles.
 */
using System;
using System.Collections.Generic;

using Game.Space;
using UnityEngine;
using UnityEngine.UI;

namespace Nebula.UI
{
	public class UISettingsTab : BaseSettingTab
	{
		public Toggle isPortraitModeToggle;
		public LanguageToggle[] languageToggles;

		bool mIsPortraitOnStart;
		string mLanguageOnStart;
		public enum ChangedSettings
		{
			UIMode,
			Language,
		}
		/// <summary>
		/// Pending changes. The Contains checks in Apply keep duplicates out, and the list is
		/// emptied on enable and after either dialog answer.
		/// </summary>
		List<ChangedSettings> changed = new List<ChangedSettings>();

		void OnEnable()
		{
			changed.Clear();
			mIsPortraitOnStart = Nebula.Unity.UserSettings.instance.isPortaitMode;
			isPortraitModeToggle.isOn = mIsPortraitOnStart;

			mLanguageOnStart = Nebula.Unity.UserSettings.instance.language;
			SetupLangToggles();
		}

		void SetupLangToggles()
		{
			foreach (var t in languageToggles)
			{
				// The match ignores case. Both the toggle's language and the recorded language
				// must be non-null, because ToLower is called on each.
				if (t.language.ToLower() == mLanguageOnStart.ToLower())
				{
					t.GetComponent<Toggle>().isOn = true;
				}
				else
				{
					t.GetComponent<Toggle>().isOn = false;
				}
			}
		}

		/// <summary>
		/// Returns the language of the first toggle that is on, or the stored language when no
		/// toggle is on.
		/// </summary>
		private string toggleLanguage
		{
			get
			{
				foreach (var t in languageToggles)
				{
					if (t.GetComponent<Toggle>().isOn)
					{
						return t.language;
					}
				}
				return Nebula.Unity.UserSettings.instance.language;
			}
		}

		public override void Apply()
		{
			if (mIsPortraitOnStart != isPortraitModeToggle.isOn)
			{
				if (!changed.Contains(ChangedSettings.UIMode))
				{
					changed.Add(ChangedSettings.UIMode);
				}
			}

			if (toggleLanguage != mLanguageOnStart)
			{
				if (!changed.Contains(ChangedSettings.Language))
				{
					changed.Add(ChangedSettings.Language);
				}
			}

			//检查是否需要确认
			if (changed.Count > 0)
			{
				MessageBoxView.CreaseSimpleTwoButton(string.Empty, this.ResourceString("s_apply_setting")
				, this.ResourceString("yes"), () =>
				{
					if (changed.Contains(ChangedSettings.UIMode))
					{
						Nebula.Unity.UserSettings.instance.SetPortraitMode(isPortraitModeToggle.isOn);
						//清空横竖屏的皮肤资源
						NRes.Get.ui.ClearMisc();
					}

					if (changed.Contains(ChangedSettings.Language))
					{
						Nebula.Unity.UserSettings.instance.SetLanguage(toggleLanguage);
						//强制清空所有游戏资源，以便加载新的语言资源
						NRes.Get.strings.Clear();
						NRes.Get.raw.LoadStrings();

						if (HudUtils.instance != null)
						{
							HudUtils.instance.Reload();
						}

					}
					changed.Clear();

					// Runs after the settings are written and the strings reloaded, so the scene
					// loaded next starts with the new mode and language.
					SingletonManager.ManagedDestroyAll();
					
					Application.LoadLevel("MAP");
				}, this.ResourceString("no"), () =>
				{
					changed.Clear();
					isPortraitModeToggle.isOn = mIsPortraitOnStart;
					SetupLangToggles();
				});
			}
		}

		/// <summary>
		/// Only resets the toggles; the stored settings stay as they are, because Apply writes them
		/// only after confirmation.
		/// </summary>
		public override void Revert()
		{
			isPortraitModeToggle.isOn = mIsPortraitOnStart;
			SetupLangToggles();
		}

		public override SettingTabType tabType
		{
			get { return SettingTabType.UI; }
		}
	}
}
