/*
 * Lets the player choose a portrait or landscape UI when the launcher starts. The toggle that
 * matches the device's natural orientation is preselected, with its localized description. The
 * Next button saves the choice, applies the orientation, removes this view and then starts the
 * Launcher, if one exists.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Nebula.Resources;
using Nebula.Unity;

namespace Nebula.UI
{
    public class SelectUIModeView : MonoBehaviour
    {
        public Text descriptionText;
        public Toggle portraitToggle, landscapeToggle;
        public Button nextButton;

        /// <summary>
        /// Holds the pending choice; the toggles and the Next button read and write only this
        /// field.
        /// </summary>
        NaturalOrientation currentOrientation;
        void Start()
        {
            // The description is set once from the device orientation and does not change when the
            // player flips the toggles.
            currentOrientation = DeviceUtils.GetNaturalOrientation();
            if (currentOrientation == NaturalOrientation.Landscape)
            {
                descriptionText.text = DataResources.GetLauncherString("s_landcape_description");
                portraitToggle.isOn = false;
                landscapeToggle.isOn = true;
            }
            else
            {
                descriptionText.text = DataResources.GetLauncherString("s_portrait_description");
                portraitToggle.isOn = true;
                landscapeToggle.isOn = false;
            }
            // Each toggle records its orientation only when switched on. Switching one off is left
            // to the other toggle's on event.
            portraitToggle.SetSingleListener((bool isOn) =>
            {
                if (isOn)
                {
                    currentOrientation = NaturalOrientation.Portrait;
                }
            });
            landscapeToggle.SetSingleListener((bool isOn) =>
            {
                if (isOn)
                {
                    currentOrientation = NaturalOrientation.Landscape;
                }
            });
            portraitToggle.GetComponentInChildren<Text>().text = DataResources.GetLauncherString("s_portrait");
            landscapeToggle.GetComponentInChildren<Text>().text = DataResources.GetLauncherString("s_landscape");
            nextButton.GetComponentInChildren<Text>().text = DataResources.GetLauncherString("s_btn_next");
            // The choice is saved and applied first. The Launcher is found before this view is
            // destroyed, and nothing starts if none exists.
            nextButton.SetSingleListener(delegate {
                UserSettings.instance.SetPortraitMode(isPortrait, true);
                ScreenUtils.SetupOrientation(isPortrait);
                Launcher launcher = FindObjectOfType<Launcher>();
                Destroy(this.gameObject);
                if (launcher)
                {
                    launcher.LauncherStart();
                }
            });
        }
        
        /// <summary>
        /// Any orientation other than Portrait counts as landscape.
        /// </summary>
        bool isPortrait { get { return currentOrientation == NaturalOrientation.Portrait; } }
    }
}
