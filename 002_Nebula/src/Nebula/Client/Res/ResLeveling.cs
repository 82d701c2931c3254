using System.Collections.Generic;
using Nebula.Resources;

namespace Nebula.Client.Res
{
    /// <summary>
    /// Experience needed for each character level. File DataClient/leveling.xml:
    /// &lt;leveling&gt;&lt;level number="2" exp="1000"/&gt;...&lt;/leveling&gt;; level 1 needs 0.
    /// </summary>
    public class ResLeveling
    {
        private readonly SortedDictionary<int, int> mExpForLevel = new SortedDictionary<int, int> { { 1, 0 } };

        public ResLeveling(sXElement root)
        {
            foreach (var e in root.GetElements("level"))
            {
                mExpForLevel[ResXml.Int(e, "number")] = ResXml.Int(e, "exp");
            }
        }

        /// <summary>
        /// The highest level whose experience is reached.
        /// </summary>
        public int LevelForExp(int exp)
        {
            int level = 1;
            foreach (var pair in mExpForLevel)
            {
                if (pair.Value <= exp)
                {
                    level = pair.Key;
                }
            }
            return level;
        }

        /// <summary>
        /// How far the experience is from its level to the next, 0..1; 1 at the last level.
        /// </summary>
        public float LevelProgress(int exp)
        {
            int level = LevelForExp(exp);
            int next;
            if (!mExpForLevel.TryGetValue(level + 1, out next))
            {
                return 1f;
            }
            int start = mExpForLevel[level];
            return next > start ? (float)(exp - start) / (next - start) : 1f;
        }
    }
}
