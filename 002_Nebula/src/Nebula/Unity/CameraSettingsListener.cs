/*
 * Keeps the attached camera's far clip plane equal to the camera-distance setting while the player
 * is in the game world. It reads the setting on enable, then follows SettingChanged events named
 * kCameraDistance. The handler is added in OnEnable and removed in OnDisable, so a disabled
 * listener receives no events.
 */
using Game.Space;
using Nebula.Mmo.Games;

using UnityEngine;

namespace Nebula.Unity
{
	public class CameraSettingsListener:MonoBehaviour
	{
		private Camera mCamera;

		private Camera meCamera
		{
			get
			{
				if (!mCamera)
				{
					mCamera = GetComponent<Camera>();
				}
				return mCamera;
			}
		}

		void OnEnable()
		{
			if (InGame() && meCamera && MmoEngine.Get)
			{
				meCamera.farClipPlane = MmoEngine.Get.userSettings.cameraDistance;
			}
			Nebula.Events.SettingChanged += Events_SettingChanged;
		}

		void OnDisable()
		{
			Nebula.Events.SettingChanged -= Events_SettingChanged;
		}

		void Events_SettingChanged(string settingName, float settingValue)
		{
			if (InGame() && settingName == "kCameraDistance")
			{
				if (meCamera)
				{
					meCamera.farClipPlane = settingValue;
				}
			}
		}

		private bool InGame()
		{
			return MmoEngine.Get.ActiveGame == Nebula.Mmo.Games.GameType.Game
				&& NetworkGame.Instance().CurrentStrategy == GameState.NebulaGameWorldEntered;
		}
	}
}
