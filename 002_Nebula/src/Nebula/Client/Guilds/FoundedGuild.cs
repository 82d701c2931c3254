using Common;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client.Guilds
{
    /// <summary>
    /// A coalition found by the coalition search. Server table keys: "name", "description",
    /// "race" (Race as int), "count" (members), "rating", "opened".
    /// </summary>
    public class FoundedGuild
    {
        public FoundedGuild(string id, Hashtable info)
        {
            this.id = id;
            name = info.GetValue<string>("name", string.Empty);
            description = info.GetValue<string>("description", string.Empty);
            race = (Race)info.GetValue<int>("race", 0);
            count = info.GetValue<int>("count", 0);
            rating = info.GetValue<int>("rating", 0);
            opened = info.GetValue<bool>("opened", false);
        }

        public string id { get; private set; }
        public string name { get; private set; }
        public string description { get; private set; }
        public Race race { get; private set; }
        public int count { get; private set; }
        public int rating { get; private set; }
        public bool opened { get; private set; }
    }
}
