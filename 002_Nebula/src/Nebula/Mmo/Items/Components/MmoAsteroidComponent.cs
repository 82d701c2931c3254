using Common;
using ExitGames.Client.Photon;

namespace Nebula.Mmo.Items.Components
{
    /// <summary>
    /// An asteroid: "data_id" names its entry in the asteroid table.
    /// </summary>
    public class MmoAsteroidComponent : MmoBaseComponent
    {
        public string dataID { get; private set; }

        public override ComponentID componentID
        {
            get { return ComponentID.asteroid; }
        }

        public override void ParseInfo(Hashtable info)
        {
            dataID = info.GetValue<string>("data_id", dataID);
        }
    }
}
