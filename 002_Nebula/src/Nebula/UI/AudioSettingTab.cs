/*
 * OnEnable copies the stored volumes into the sliders and remembers them. Apply writes the current
 * slider values to userSettings, and Revert puts the remembered values back and applies them, so a
 * cancel undoes any volume applied while the page was open.
 */
using UnityEngine.UI;

namespace Nebula.UI
{
    /// <summary>
    /// Settings page of the music and sound volumes.
    /// </summary>
    public class AudioSettingTab : BaseSettingTab
    {
        public Slider musicVolumeSlider;
        public Slider soundVolumeSlider;

        float mInitialMusicVolume;
        float mInitialSoundVolume;

        void OnEnable()
        {
            var settings = MmoEngine.Get.userSettings;
            musicVolumeSlider.value = settings.musicVolume;
            soundVolumeSlider.value = settings.soundVolume;
            // The values are read back from the sliders, so the remembered value is the one the
            // slider holds after clamping to its range.
            mInitialMusicVolume = musicVolumeSlider.value;
            mInitialSoundVolume = soundVolumeSlider.value;
        }

        public override void Apply()
        {
            MmoEngine.Get.userSettings.SetMusicVolume(musicVolumeSlider.value);
            MmoEngine.Get.userSettings.SetSoundVolume(soundVolumeSlider.value);
        }

        public override void Revert()
        {
            musicVolumeSlider.value = mInitialMusicVolume;
            soundVolumeSlider.value = mInitialSoundVolume;
            Apply();
        }

        public override SettingTabType tabType
        {
            get { return SettingTabType.Audio; }
        }
    }
}
