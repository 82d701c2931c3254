using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client.Friends
{
    /// <summary>
    /// One friend, keyed by game reference id in the friends table. Server table keys: "login",
    /// "characterID", "characterName", "exp", "worldID" (empty when the friend is in no world).
    /// </summary>
    public class Friend
    {
        public Friend(string gameRefID, Hashtable info)
        {
            this.gameRefID = gameRefID;
            login = info.GetValue<string>("login", string.Empty);
            characterID = info.GetValue<string>("characterID", string.Empty);
            characterName = info.GetValue<string>("characterName", string.Empty);
            exp = info.GetValue<int>("exp", 0);
            worldID = info.GetValue<string>("worldID", string.Empty);
        }

        public string gameRefID { get; private set; }
        public string login { get; private set; }
        public string characterID { get; private set; }
        public string characterName { get; private set; }
        public int exp { get; private set; }
        public string worldID { get; private set; }
    }
}
