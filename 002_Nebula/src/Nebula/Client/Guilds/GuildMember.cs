using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client.Guilds
{
    /// <summary>
    /// One coalition member, keyed by character id in the coalition's "members" table. Server
    /// table keys: "login", "exp", "guildStatus" (a GuildMemberStatus as int).
    /// </summary>
    public class GuildMember
    {
        public GuildMember(string characterID, Hashtable info)
        {
            this.characterID = characterID;
            login = info.GetValue<string>("login", string.Empty);
            exp = info.GetValue<int>("exp", 0);
            guildStatus = info.GetValue<int>("guildStatus", 0);
        }

        public string characterID { get; private set; }
        public string login { get; private set; }
        public int exp { get; private set; }
        public int guildStatus { get; private set; }
    }
}
