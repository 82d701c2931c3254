using System.Collections.Generic;
using Nebula.Resources;

namespace Nebula.Client.Help
{
    /// <summary>
    /// The hints in table order, from DataClient/tips.xml (&lt;tips&gt; of &lt;tip&gt;, see TipInfo).
    /// </summary>
    public class ResTips
    {
        private readonly List<TipInfo> mTips = new List<TipInfo>();

        public ResTips(sXElement root)
        {
            foreach (var e in root.GetElements("tip"))
            {
                mTips.Add(new TipInfo(e));
            }
        }

        /// <summary>The hints of the event, in table order.</summary>
        public List<TipInfo> TipsForEvent(string eventName)
        {
            return mTips.FindAll(tip => tip.eventName == eventName);
        }
    }
}
