using Common;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client.Groups
{
    /// <summary>
    /// A member of a group found by the group search. Server table keys: "workshop" (Workshop as
    /// int), "exp".
    /// </summary>
    public class FoundedMember
    {
        public FoundedMember(string characterID, Hashtable info)
        {
            this.characterID = characterID;
            workshop = (Workshop)info.GetValue<int>("workshop", 0);
            exp = info.GetValue<int>("exp", 0);
        }

        public string characterID { get; private set; }
        public Workshop workshop { get; private set; }
        public int exp { get; private set; }
    }
}
