using Common;
using ExitGames.Client.Photon;

namespace Nebula.Mmo.Items.Components
{
    /// <summary>
    /// A mining station on a planet: "owned_player_id" is the character that built it.
    /// </summary>
    public class MmoMiningStationComponent : MmoBaseComponent
    {
        public string ownedPlayerID { get; private set; }

        public override ComponentID componentID
        {
            get { return ComponentID.MiningStation; }
        }

        public override void ParseInfo(Hashtable info)
        {
            ownedPlayerID = info.GetValue<string>("owned_player_id", ownedPlayerID);
        }
    }
}
