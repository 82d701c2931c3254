/*
 * A settings tab for the pie-menu option. On enable, the toggle is loaded from the engine's user
 * settings, and Apply writes the toggle's state back through SetPieMenuEnabled.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Space;

namespace Nebula.UI
{
	public class GameTab : BaseSettingTab
	{
		public Toggle piemenuEnabledToggle;

		bool mPieMenuEnabledValue = true;

		void OnEnable()
		{
			var settings = MmoEngine.Get.userSettings;
			piemenuEnabledToggle.isOn = settings.piemenuEnabled;
		}

		public override void Apply()
		{
			var settings = MmoEngine.Get.userSettings;
			settings.SetPieMenuEnabled(piemenuEnabledToggle.isOn);
		}

		public override void Revert()
		{
			// Resets the toggle from mPieMenuEnabledValue and then calls Apply, so the user
			// setting is rewritten at once.
			piemenuEnabledToggle.isOn = mPieMenuEnabledValue;
			Apply();
		}

		public override SettingTabType tabType
		{
			get { return SettingTabType.Game; }
		}
	}
}
