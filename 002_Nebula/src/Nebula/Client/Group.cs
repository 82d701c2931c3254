/*
 * Mirrors the player's group from a server table: ParseInfo clears all state first, then fills the
 * id, the open flag and the members, marking as leader the member whose character id equals the
 * table's "leader" value. A missing or non-table members entry leaves the group with its id but no
 * members and a null leader.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client
{
    /// <summary>
    /// The cooperative group the player is in; an empty id means no group. Server table keys:
    /// "id", "leader" (leader's character id), "opened", "members" (character id -> GroupMember
    /// table).
    /// </summary>
    public class Group
    {
        public string groupID { get; private set; } = string.Empty;
        public bool opened { get; private set; }
        public Dictionary<string, GroupMember> members { get; } = new Dictionary<string, GroupMember>();

        /// <summary>The leading member; null when the leader is not among the members.</summary>
        public GroupMember leader { get; private set; }

        public bool has
        {
            get { return !string.IsNullOrEmpty(groupID); }
        }

        public void ParseInfo(Hashtable info)
        {
            Clear();
            groupID = info.GetValue<string>("id", string.Empty);
            opened = info.GetValue<bool>("opened", false);
            string leaderID = info.GetValue<string>("leader", string.Empty);
            var memberTable = info.GetValue<Hashtable>("members", null);
            // Returning here after Clear means a table without members still sets groupID, so has
            // can be true while members is empty.
            if (memberTable == null)
            {
                return;
            }
            foreach (DictionaryEntry entry in memberTable)
            {
                var memberInfo = entry.Value as Hashtable;
                if (memberInfo == null)
                {
                    continue;
                }
                string characterID = entry.Key.ToString();
                var member = new GroupMember(characterID, memberInfo.GetValue<string>("gameRefID", string.Empty),
                    memberInfo.GetValue<string>("login", string.Empty), characterID == leaderID);
                members[characterID] = member;
                // If no member key equals leaderID, leader stays null from Clear.
                if (member.isLeader)
                {
                    leader = member;
                }
            }
        }

        public void Clear()
        {
            groupID = string.Empty;
            opened = false;
            members.Clear();
            leader = null;
        }

        public bool GameRefIsMember(string gameRefID)
        {
            // Linear scan over the members. A null gameRefID matches only a member whose gameRefID
            // is null, and ParseInfo gives members an empty string when the key is missing.
            return members.Values.Any(m => m.gameRefID == gameRefID);
        }
    }
}
