/*
 * Holds the coalitions from the latest search and rebuilds the id-to-FoundedGuild table on each
 * ParseInfo call, so results from an earlier search never linger.
 */
using System.Collections;
using System.Collections.Generic;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client.Guilds
{
    /// <summary>
    /// The result of the last coalition search: coalition id -> FoundedGuild table.
    /// </summary>
    public class FoundedGuildCollection
    {
        public Dictionary<string, FoundedGuild> guilds { get; } = new Dictionary<string, FoundedGuild>();

        public void ParseInfo(Hashtable info)
        {
            guilds.Clear();
            foreach (DictionaryEntry entry in info)
            {
                var guildInfo = entry.Value as Hashtable;
                // Entries whose value is not a table are skipped, so a reply with none leaves the
                // collection empty.
                if (guildInfo != null)
                {
                    guilds[entry.Key.ToString()] = new FoundedGuild(entry.Key.ToString(), guildInfo);
                }
            }
        }
    }
}
