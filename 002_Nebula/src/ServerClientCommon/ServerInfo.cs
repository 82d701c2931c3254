using ExitGames.Client.Photon;

namespace ServerClientCommon
{
    /// <summary>
    /// One server of the master's list: its kind, address and application name.
    /// </summary>
    public class ServerInfo
    {
        public string id { get; private set; }
        public ServerType type { get; private set; }
        public string ip { get; private set; }
        public int port { get; private set; }
        public string application { get; private set; }

        public string Address
        {
            get { return ip + ":" + port; }
        }

        /// <summary>Reads the keys id, type (a ServerType name or number), ip, port and application.</summary>
        public void ParseInfo(Hashtable info)
        {
            id = info["id"] as string ?? string.Empty;
            object t = info["type"];
            type = t is string ? (ServerType)System.Enum.Parse(typeof(ServerType), (string)t, true) : (ServerType)System.Convert.ToInt32(t);
            ip = info["ip"] as string ?? string.Empty;
            port = System.Convert.ToInt32(info["port"]);
            application = info["application"] as string ?? string.Empty;
        }
    }
}
