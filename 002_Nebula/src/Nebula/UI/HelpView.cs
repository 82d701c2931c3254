/*
 * Help text display: section text goes into the inherited sectionText and sub-section text into
 * its own field. Choosing a section clears the sub-section text, so text from a sub-section of
 * another section does not remain.
 */
namespace Nebula.UI
{
    using Game;

    using UnityEngine;
    using UnityEngine.UI;

    public class HelpView : HelpViewBase
    {
        public Text subsectionText;

        public override void SetSection (string text)
        {
            sectionText.text = text;
            ClearSubSection();
        }

        public override void SetSubSection(string text)
        {
            subsectionText.text = text;
        }

        void ClearSubSection()
        {
            subsectionText.text = string.Empty;
        }

    }

}
