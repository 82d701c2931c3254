namespace Nebula.Client
{
    /// <summary>
    /// One member of the player's cooperative group. Server table keys: "gameRefID", "login".
    /// </summary>
    public class GroupMember
    {
        public GroupMember(string characterID, string gameRefID, string login, bool isLeader)
        {
            this.characterID = characterID;
            this.gameRefID = gameRefID;
            this.login = login;
            this.isLeader = isLeader;
        }

        public string characterID { get; private set; }
        public string gameRefID { get; private set; }
        public string login { get; private set; }
        public bool isLeader { get; private set; }
    }
}
