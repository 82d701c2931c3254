using System.Collections.Generic;
using System.Linq;
using ServerClientCommon;

namespace Nebula.Client.Servers
{
    /// <summary>
    /// The servers the master listed.
    /// </summary>
    public class ClientServerCollection
    {
        private readonly List<ServerInfo> mServers = new List<ServerInfo>();

        public void Add(ServerInfo server)
        {
            mServers.Add(server);
        }

        /// <summary>The first server of the kind, or null.</summary>
        public ServerInfo Get(ServerType type)
        {
            return mServers.FirstOrDefault(s => s.type == type);
        }
    }
}
