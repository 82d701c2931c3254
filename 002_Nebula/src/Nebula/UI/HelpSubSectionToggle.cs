/*
 * A single sub-section entry inside a HelpSectionView. Init caches the sub-section's title and
 * content from NRes, shows the title, and wires the toggle. When the toggle turns on, the cached
 * content is sent to the shared HelpViewBase.
 */
namespace Nebula.UI
{
    using Game;

    using UnityEngine;
    using UnityEngine.UI;

    using Nebula.Client.Help;

    public class HelpSubSectionToggle : MonoBehaviour
    {
        public Toggle toggle;
        public Text titleText;

        /// <summary>
        /// Lets only an off-to-on change push content, so repeated "on" notifications do not reset
        /// the view.
        /// </summary>
        bool toggleOn = false;

        private HelpViewBase mHelpView;
        private HelpSubSection mSubSection;
        private HelpSection mSection;

        private bool mTextLoaded = false;
        private string mCachedContent;
        private string mCachedTitle;

        private void LoadText()
        {
            if (mTextLoaded)
                return;

            mTextLoaded = true;
            mCachedContent = NRes.Get.strings.Get(mSubSection.contentId);
            mCachedTitle = NRes.Get.strings.Get(mSubSection.titleId);
        }

        public void Init (HelpViewBase helpView, HelpSection section, HelpSubSection subSection)
        {
            this.mHelpView = helpView;
            this.mSubSection = subSection;
            this.mSection = section;

            LoadText();

            toggle.SetSingleListener(isOn => {
                // Turning the entry off only resets the flag; the sub-section text stays on screen
                // until another entry or section replaces it.
                if (isOn && !toggleOn)
                {
                    toggleOn = true;
                    mHelpView.SetSubSection(mCachedContent);
                }
                else if (!isOn)
                {
                    toggleOn = false;
                }                
            });

            titleText.text = mCachedTitle;
        }

        /// <summary>
        /// Changing isOn fires the listener set in Init, which displays the content.
        /// </summary>
        public void Activate()
        {
            toggle.isOn = true;
        }

        public string subSectionId { get { return mSubSection.id; } }

    }

}
