using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client.Store
{
    /// <summary>
    /// The player's store: credits and PvP points.
    /// </summary>
    public class ClientPlayerStore
    {
        public int credits { get; private set; }
        public int pvpPoints { get; private set; }

        public void ParseInfo(Hashtable info)
        {
            credits = info.GetValue<int>("credits", 0);
            pvpPoints = info.GetValue<int>("pvp_points", 0);
        }
    }
}
