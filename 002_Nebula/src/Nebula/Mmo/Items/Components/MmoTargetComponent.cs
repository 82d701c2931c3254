using Common;
using ExitGames.Client.Photon;

namespace Nebula.Mmo.Items.Components
{
    /// <summary>
    /// What an object aims at: "target_id", and "in_combat" while it fights.
    /// </summary>
    public class MmoTargetComponent : MmoBaseComponent
    {
        public string targetID { get; private set; }
        public bool inCombat { get; private set; }

        public override ComponentID componentID
        {
            get { return ComponentID.TARGET; }
        }

        public override void ParseInfo(Hashtable info)
        {
            targetID = info.GetValue<string>("target_id", targetID);
            inCombat = info.GetValue<bool>("in_combat", inCombat);
        }
    }
}
