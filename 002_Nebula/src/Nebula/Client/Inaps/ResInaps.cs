using System.Collections.Generic;
using Nebula.Resources;

namespace Nebula.Client.Inaps
{
    /// <summary>
    /// The in-app store products, from DataClient/inaps.xml (&lt;inaps&gt; of &lt;inap&gt;, see
    /// InapItem).
    /// </summary>
    public class ResInaps
    {
        private readonly List<InapItem> mItems = new List<InapItem>();

        public ResInaps(sXElement root)
        {
            foreach (var e in root.GetElements("inap"))
            {
                mItems.Add(new InapItem(e));
            }
        }

        /// <summary>The products of the tab, in table order.</summary>
        public List<InapItem> GetFilteredInaps(InapType type)
        {
            return mItems.FindAll(item => item.type == type);
        }
    }
}
