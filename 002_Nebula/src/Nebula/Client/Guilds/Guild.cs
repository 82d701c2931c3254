/*
 * Holds the player's coalition as the server last reported it and rebuilds it from a Photon table
 * each time ParseInfo runs. ParseInfo overwrites every scalar field, using an empty string, zero
 * or false for a missing key, then rebuilds the member dictionary from the nested "members" table.
 * IsMember, IsOwner and IsModerator answer role checks from that state.
 */
using System.Collections;
using System.Collections.Generic;
using ServerClientCommon;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client.Guilds
{
    /// <summary>
    /// The player's coalition as the server sent it last; an empty id means the player has none.
    /// Server table keys: "id", "name", "description", "owner" (owner's character id), "rating",
    /// "opened", "race", "addingModeratorsAllowed", "members" (character id -> GuildMember table).
    /// </summary>
    public class Guild
    {
        public string id { get; private set; } = string.Empty;
        public string name { get; private set; } = string.Empty;
        public string description { get; private set; } = string.Empty;
        public string owner { get; private set; } = string.Empty;
        public int rating { get; private set; }
        public bool opened { get; private set; }
        public int guildRace { get; private set; }
        public bool addingModeratorsAllowed { get; private set; }
        public Dictionary<string, GuildMember> members { get; } = new Dictionary<string, GuildMember>();

        /// <summary>Replaces the whole coalition; an empty table leaves the player without one.</summary>
        public void ParseInfo(Hashtable info)
        {
            id = info.GetValue<string>("id", string.Empty);
            name = info.GetValue<string>("name", string.Empty);
            description = info.GetValue<string>("description", string.Empty);
            owner = info.GetValue<string>("owner", string.Empty);
            rating = info.GetValue<int>("rating", 0);
            opened = info.GetValue<bool>("opened", false);
            guildRace = info.GetValue<int>("race", 0);
            addingModeratorsAllowed = info.GetValue<bool>("addingModeratorsAllowed", false);

            // Clearing first drops members missing from the new table; a missing "members" key
            // leaves the dictionary empty.
            members.Clear();
            var memberTable = info.GetValue<Hashtable>("members", null);
            if (memberTable != null)
            {
                foreach (DictionaryEntry entry in memberTable)
                {
                    var memberInfo = entry.Value as Hashtable;
                    // Entries whose value is not a table are skipped rather than failing the whole
                    // parse.
                    if (memberInfo != null)
                    {
                        // Keys are turned into strings, so a key 5 is stored as "5"; keys with the
                        // same string keep the last entry.
                        members[entry.Key.ToString()] = new GuildMember(entry.Key.ToString(), memberInfo);
                    }
                }
            }
        }

        public bool IsMember(string characterID)
        {
            // The null check is needed because Dictionary.ContainsKey throws on a null key.
            return characterID != null && members.ContainsKey(characterID);
        }

        public bool IsOwner(string characterID)
        {
            // Without the empty check, an empty id would match the empty owner of a player with no
            // coalition.
            return !string.IsNullOrEmpty(characterID) && owner == characterID;
        }

        public bool IsModerator(string characterID)
        {
            // Checking IsMember first means an unknown id returns false instead of the indexer
            // throwing KeyNotFoundException.
            return IsMember(characterID) && members[characterID].guildStatus == (int)GuildMemberStatus.Moderator;
        }
    }
}
