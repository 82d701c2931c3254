namespace Nebula.UI
{
    using Game.Space;

    /// <summary>
    /// The help browser of the portrait layout: a section's text shows in the view, a sub-section's
    /// opens in its own panel (HelpSubSectionViewPortrait) over it.
    /// </summary>
    public class HelpViewPortrait : HelpViewBase
    {
        public override void SetSection(string text)
        {
            sectionText.text = text;
        }

        public override void SetSubSection(string text)
        {
            Singleton<MainCanvas>.Get.Show(CanvasPanelType.HelpSubSectionViewPortrait, text);
        }
    }
}
