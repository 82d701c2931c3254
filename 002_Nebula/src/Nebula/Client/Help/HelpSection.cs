using System.Collections.Generic;
using Nebula.Resources;

namespace Nebula.Client.Help
{
    /// <summary>
    /// One section of the help. Element &lt;section id="" title="" content=""&gt; of
    /// &lt;subsection&gt; elements; title and content are string keys.
    /// </summary>
    public class HelpSection
    {
        public HelpSection(sXElement e)
        {
            id = e.GetString("id");
            titleId = e.GetString("title");
            contentId = e.GetString("content");
            foreach (var sub in e.GetElements("subsection"))
            {
                subSections.Add(new HelpSubSection(sub));
            }
        }

        public string id { get; private set; }
        public string titleId { get; private set; }
        public string contentId { get; private set; }
        public List<HelpSubSection> subSections { get; } = new List<HelpSubSection>();
    }
}
