/*
 * Builds one search-result group from its id and table, filling the member map once in the
 * constructor.
 */
using System.Collections;
using System.Collections.Generic;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client.Groups
{
    /// <summary>
    /// A group found by the group search. Server table keys: "members" (character id ->
    /// FoundedMember table).
    /// </summary>
    public class FoundedGroup
    {
        public FoundedGroup(string groupID, Hashtable info)
        {
            this.groupID = groupID;
            var memberTable = info.GetValue<Hashtable>("members", null);
            // A missing or non-table members value returns early and leaves an empty map rather
            // than null, because the property initialiser runs before the constructor body.
            if (memberTable == null)
            {
                return;
            }
            foreach (DictionaryEntry entry in memberTable)
            {
                var memberInfo = entry.Value as Hashtable;
                // Entries that are not tables are skipped.
                if (memberInfo != null)
                {
                    members[entry.Key.ToString()] = new FoundedMember(entry.Key.ToString(), memberInfo);
                }
            }
        }

        public string groupID { get; private set; }
        public Dictionary<string, FoundedMember> members { get; } = new Dictionary<string, FoundedMember>();
    }
}
