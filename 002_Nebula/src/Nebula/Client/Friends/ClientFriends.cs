/*
 * Keeps the friend list and checks ids against it; each ParseInfo call drops the old list and
 * rebuilds it from the table.
 */
using System.Collections;
using System.Collections.Generic;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client.Friends
{
    /// <summary>
    /// The player's friends as the server sent them last: game reference id -> Friend table.
    /// </summary>
    public class ClientFriends
    {
        public Dictionary<string, Friend> friends { get; } = new Dictionary<string, Friend>();

        public void ParseInfo(Hashtable info)
        {
            friends.Clear();
            foreach (DictionaryEntry entry in info)
            {
                // Values that are not tables are skipped.
                var friendInfo = entry.Value as Hashtable;
                if (friendInfo != null)
                {
                    friends[entry.Key.ToString()] = new Friend(entry.Key.ToString(), friendInfo);
                }
            }
        }

        public bool IsFriend(string gameRefID)
        {
            // The null check keeps ContainsKey from throwing on a null id, so null yields false.
            return gameRefID != null && friends.ContainsKey(gameRefID);
        }
    }
}
