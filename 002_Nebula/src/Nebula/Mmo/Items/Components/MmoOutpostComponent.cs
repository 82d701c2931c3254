using Common;
using ExitGames.Client.Photon;

namespace Nebula.Mmo.Items.Components
{
    /// <summary>
    /// Marks a fortification (outpost) of a system; it carries no fields.
    /// </summary>
    public class MmoOutpostComponent : MmoBaseComponent
    {
        public override ComponentID componentID
        {
            get { return ComponentID.OUTPOST; }
        }

        public override void ParseInfo(Hashtable info)
        {
        }
    }
}
