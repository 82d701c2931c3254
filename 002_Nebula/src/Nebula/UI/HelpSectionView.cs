/*
 * One expandable entry in a help list. Init caches the section's title and content strings, wires
 * the section toggle, and creates a HelpSubSectionToggle under subSectionGroup for each
 * sub-section. Turning the section on sends its content to the shared HelpViewBase and shows the
 * sub-section list; turning it off hides the list. ActivatesubSection opens a specific sub-section
 * from code by first opening this section.
 */
namespace Nebula.UI
{
    using Game;

    using UnityEngine;
    using UnityEngine.UI;
    using System.Collections.Generic;

    using Nebula.Client.Help;

    public class HelpSectionView : MonoBehaviour
    {
        public Toggle sectionToggle;
        public Text sectionTitleText;
        public GameObject subSectionTogglePrefab;
        public Transform subSectionGroup;

        private HelpViewBase mHelpView;
        private HelpSection mSection;
        /// <summary>
        /// Holds the last state the listener acted on, so a repeated notification with the same
        /// value does nothing.
        /// </summary>
        private bool toggleOn = false;

        private string mCachedTitle;
        private string mCachedContent;

        private bool mTextLoaded = false;

        private List<HelpSubSectionToggle> mSubSections = new List<HelpSubSectionToggle>();

        /// <summary>
        /// Strings are fetched from NRes once per instance; later calls return straight away.
        /// </summary>
        private void LoadTexts()
        {
            if (mTextLoaded)
                return;

            mTextLoaded = true;
            mCachedTitle = NRes.Get.strings.Get(mSection.titleId);
            mCachedContent = NRes.Get.strings.Get(mSection.contentId);
        }

        public void Init (HelpViewBase helpView, HelpSection section)
        {
            this.mHelpView = helpView;
            this.mSection = section;

            LoadTexts();
            // Listeners are removed before isOn is reset, so the reset cannot trigger a previously
            // attached handler.
            sectionToggle.onValueChanged.RemoveAllListeners();
            sectionToggle.isOn = false;
            sectionTitleText.text = mCachedTitle;

            sectionToggle.SetSingleListener(ison =>
            {
                if (ison && !toggleOn)
                {
                    toggleOn = true;
                    mHelpView.SetSection(mCachedContent);
                    subSectionGroup.gameObject.ActivateSelf();
                }
                else if(!ison && toggleOn)
                {
                    toggleOn = false;
                    subSectionGroup.gameObject.DeactivateSelf();
                }
            });

            // The tracking list is rebuilt from section.subSections, in that order.
            mSubSections.Clear();

            foreach (var subSection in section.subSections)
            {
                var subSectionObject = GameObject.Instantiate(subSectionTogglePrefab);
                subSectionObject.transform.SetParent(subSectionGroup, false);
                var subSectionToggle = subSectionObject.GetComponent<HelpSubSectionToggle>();
                // All sub-section toggles join the ToggleGroup on subSectionGroup, so at most one
                // of them is on at a time.
                subSectionToggle.toggle.group = subSectionGroup.GetComponent<ToggleGroup>();
                subSectionToggle.Init(mHelpView, mSection, subSection);
                mSubSections.Add(subSectionToggle);
            }

            // The sub-section list starts hidden and appears only when the section toggle turns
            // on.
            subSectionGroup.gameObject.DeactivateSelf();
        }

        /// <summary>
        /// The section toggle is turned on first, which shows the content and the list, and then
        /// the matching sub-section is turned on. Only the first id match is used, and an unknown
        /// id changes nothing.
        /// </summary>
        public void ActivatesubSection (string subsectionID)
        {
            foreach(var subSection in mSubSections)
            {
                if (subSection.subSectionId == subsectionID)
                {
                    sectionToggle.isOn = true;
                    subSection.Activate();
                    break;
                }
            }
        }

        public string sectionId { get { return mSection.id; } }

    }

}
