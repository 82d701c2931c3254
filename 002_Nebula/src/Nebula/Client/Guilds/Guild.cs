using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client.Guilds
{
    /// <summary>
    /// The player's coalition as the server sent it last.
    /// </summary>
    public class Guild
    {
        public string id { get; private set; }
        public string name { get; private set; }
        public string description { get; private set; }

        public void ParseInfo(Hashtable info)
        {
            id = info.GetValue<string>("id", string.Empty);
            name = info.GetValue<string>("name", string.Empty);
            description = info.GetValue<string>("description", string.Empty);
        }
    }
}
