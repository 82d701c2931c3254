/*
 * Rebuilds the candidate map from a server table, dropping the previous contents on each call.
 */
using System.Collections;
using System.Collections.Generic;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client.Election
{
    /// <summary>
    /// The candidates of the player's race: character id -> CommanderCandidate table.
    /// </summary>
    public class CommanderCandidateCollection
    {
        public Dictionary<string, CommanderCandidate> candidates { get; } = new Dictionary<string, CommanderCandidate>();

        public void ParseInfo(Hashtable info)
        {
            candidates.Clear();
            foreach (DictionaryEntry entry in info)
            {
                // Entries whose value is not a table are skipped; the key, turned to a string, is
                // both the map key and the candidate's character id.
                var candidateInfo = entry.Value as Hashtable;
                if (candidateInfo != null)
                {
                    candidates[entry.Key.ToString()] = new CommanderCandidate(entry.Key.ToString(), candidateInfo);
                }
            }
        }
    }
}
