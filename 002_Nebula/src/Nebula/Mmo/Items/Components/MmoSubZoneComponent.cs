using Common;
using ExitGames.Client.Photon;

namespace Nebula.Mmo.Items.Components
{
    /// <summary>
    /// The sub zone an object (e.g. a teleport) leads to or stands in: "subzone_id".
    /// </summary>
    public class MmoSubZoneComponent : MmoBaseComponent
    {
        public int subZoneID { get; private set; }

        public override ComponentID componentID
        {
            get { return ComponentID.SUB_ZONE; }
        }

        public override void ParseInfo(Hashtable info)
        {
            subZoneID = info.GetValue<int>("subzone_id", subZoneID);
        }
    }
}
