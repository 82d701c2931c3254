using System.Collections;
using System.Collections.Generic;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client.Worlds
{
    /// <summary>
    /// The worlds of the galaxy: the server's table maps each world id to its WorldInfo table.
    /// </summary>
    public class ClientWorlds
    {
        private readonly Dictionary<string, WorldInfo> mWorlds = new Dictionary<string, WorldInfo>();

        /// <summary>Replaces the worlds with those of the table; a null table leaves them as they are.</summary>
        public void ParseInfo(Hashtable info)
        {
            if (info == null)
            {
                return;
            }
            mWorlds.Clear();
            foreach (DictionaryEntry entry in info)
            {
                var worldInfo = entry.Value as Hashtable;
                if (worldInfo != null)
                {
                    var world = new WorldInfo(worldInfo);
                    mWorlds[string.IsNullOrEmpty(world.ID) ? entry.Key.ToString() : world.ID] = world;
                }
            }
        }

        /// <summary>The world of the id, or null when the server did not report it.</summary>
        public WorldInfo GetWorld(string id)
        {
            WorldInfo world;
            return id != null && mWorlds.TryGetValue(id, out world) ? world : null;
        }
    }
}
