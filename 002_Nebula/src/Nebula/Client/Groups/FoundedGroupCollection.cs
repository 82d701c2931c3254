/*
 * Replaces the stored search result with the groups in the given table on each ParseInfo call,
 * keyed by the table key as a string.
 */
using System.Collections;
using System.Collections.Generic;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client.Groups
{
    /// <summary>
    /// The result of the last group search: group id -> FoundedGroup table.
    /// </summary>
    public class FoundedGroupCollection
    {
        public Dictionary<string, FoundedGroup> groups { get; } = new Dictionary<string, FoundedGroup>();

        public void ParseInfo(Hashtable info)
        {
            groups.Clear();
            foreach (DictionaryEntry entry in info)
            {
                var groupInfo = entry.Value as Hashtable;
                // Non-table values are skipped; each kept entry's key also becomes the group's id.
                if (groupInfo != null)
                {
                    groups[entry.Key.ToString()] = new FoundedGroup(entry.Key.ToString(), groupInfo);
                }
            }
        }
    }
}
