/*
 * A performance settings tab. OnEnable loads four sliders from the engine's user settings, turns
 * the network and camera distances into 0–1 ratios, and takes a snapshot of the slider values.
 * Apply sends the current slider values back through the user-settings setters. Revert restores
 * the snapshot and applies it again. The snapshot is retaken on every enable, so Revert only
 * undoes edits made since the tab was last shown.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Space;

namespace Nebula.UI
{
	public class PerformanceSettingTab : BaseSettingTab
	{
		public Slider networkDistanceSlider;
		public Slider cameraDistanceSlider;
		public Slider particlesEnabledSlider;
		public Slider LODSlider;

		float mInitialNetworkDistanceValue;
		float mInitialCameraDistanceValue;
		float mInitialParticlesEnabledValue;
		float mInitialLODValue;

		void OnEnable()
		{
			var settings = MmoEngine.Get.userSettings;
			// InverseLerp clamps to 0–1. For example, a network distance of 5005 gives 0.5 and
			// anything above 10000 gives 1. The camera range is 1000–10000, so a camera distance
			// of 5500 also maps to 0.5.
			networkDistanceSlider.value = Mathf.InverseLerp(10, 10000, settings.networkDistance);;
			cameraDistanceSlider.value = Mathf.InverseLerp(1000, 10000, settings.cameraDistance);
			particlesEnabledSlider.value = settings.particlesEnabled;
			LODSlider.value = settings.lodDistancePercent;

			// The snapshot is taken after the sliders are set, so it holds the normalized ratios,
			// which are the same kind of value Apply sends.
			mInitialCameraDistanceValue = this.cameraDistanceSlider.value;
			mInitialNetworkDistanceValue = this.networkDistanceSlider.value;
			mInitialParticlesEnabledValue = this.particlesEnabledSlider.value;
			mInitialLODValue = this.LODSlider.value;
		}

		void OnDisable()
		{
		}
		
		public override void Apply()
		{
			MmoEngine.Get.userSettings.SetCameraDistanceRatio(this.cameraDistanceSlider.value);
			MmoEngine.Get.userSettings.SetParticlesEnabled(this.particlesEnabledSlider.value);
			MmoEngine.Get.userSettings.SetNewtworkDistanceRatio(this.networkDistanceSlider.value);
			MmoEngine.Get.userSettings.SetLoadDistance(this.LODSlider.value);
		}

		public override void Revert()
		{
			networkDistanceSlider.value = mInitialNetworkDistanceValue;
			cameraDistanceSlider.value = mInitialCameraDistanceValue;
			particlesEnabledSlider.value = mInitialParticlesEnabledValue;
			LODSlider.value = mInitialLODValue;

			Apply();
		}

		public override SettingTabType tabType
		{
			get { return SettingTabType.Performance; }
		}
	}
}
