using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client.Groups
{
    /// <summary>
    /// The cooperative group the player is in; an empty id means no group.
    /// </summary>
    public class ClientCooperativeGroup
    {
        public string groupID { get; private set; } = string.Empty;

        public void ParseInfo(Hashtable info)
        {
            groupID = info.GetValue<string>("id", string.Empty);
        }

        public void Clear()
        {
            groupID = string.Empty;
        }
    }
}
