using Common;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client.Election
{
    /// <summary>
    /// A candidate for race commander, keyed by character id. Server table keys: "login",
    /// "guildName", "race" (Race as int), "voices".
    /// </summary>
    public class CommanderCandidate
    {
        public CommanderCandidate(string characterID, Hashtable info)
        {
            this.characterID = characterID;
            login = info.GetValue<string>("login", string.Empty);
            guildName = info.GetValue<string>("guildName", string.Empty);
            race = (Race)info.GetValue<int>("race", 0);
            voices = info.GetValue<int>("voices", 0);
        }

        public string characterID { get; private set; }
        public string login { get; private set; }
        public string guildName { get; private set; }
        public Race race { get; private set; }
        public int voices { get; private set; }
    }
}
