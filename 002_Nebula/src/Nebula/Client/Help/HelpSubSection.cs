using Nebula.Resources;

namespace Nebula.Client.Help
{
    /// <summary>
    /// One topic of a help section. Element &lt;subsection id="" title="" content=""/&gt;; title
    /// and content are string keys.
    /// </summary>
    public class HelpSubSection
    {
        public HelpSubSection(sXElement e)
        {
            id = e.GetString("id");
            titleId = e.GetString("title");
            contentId = e.GetString("content");
        }

        public string id { get; private set; }
        public string titleId { get; private set; }
        public string contentId { get; private set; }
    }
}
