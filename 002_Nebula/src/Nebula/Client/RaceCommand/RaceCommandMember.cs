using Common;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client.RaceCommand
{
    /// <summary>
    /// One post of a race command (commander or admiral); has is false while the post is empty.
    /// Server table keys: "has", "characterID", "characterName", "login", "exp", "workshop"
    /// (Workshop as int). A missing table is an empty post.
    /// </summary>
    public class RaceCommandMember
    {
        public RaceCommandMember(Hashtable info)
        {
            if (info == null)
            {
                characterID = characterName = login = string.Empty;
                return;
            }
            has = info.GetValue<bool>("has", false);
            characterID = info.GetValue<string>("characterID", string.Empty);
            characterName = info.GetValue<string>("characterName", string.Empty);
            login = info.GetValue<string>("login", string.Empty);
            exp = info.GetValue<int>("exp", 0);
            workshop = (Workshop)info.GetValue<int>("workshop", 0);
        }

        public bool has { get; private set; }
        public string characterID { get; private set; }
        public string characterName { get; private set; }
        public string login { get; private set; }
        public int exp { get; private set; }
        public Workshop workshop { get; private set; }
    }
}
