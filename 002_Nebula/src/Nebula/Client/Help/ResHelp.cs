using System.Collections.Generic;
using Nebula.Resources;

namespace Nebula.Client.Help
{
    /// <summary>
    /// The help sections in table order, from DataClient/help.xml (&lt;help&gt; of &lt;section&gt;,
    /// see HelpSection).
    /// </summary>
    public class ResHelp
    {
        public ResHelp(sXElement root)
        {
            foreach (var e in root.GetElements("section"))
            {
                sections.Add(new HelpSection(e));
            }
        }

        public List<HelpSection> sections { get; } = new List<HelpSection>();
    }
}
