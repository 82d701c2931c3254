using Common;
using ExitGames.Client.Photon;

namespace Nebula.Mmo.Items.Components
{
    /// <summary>
    /// Marks the main outpost of a system; it carries no fields.
    /// </summary>
    public class MmoMainOutpostComponent : MmoBaseComponent
    {
        public override ComponentID componentID
        {
            get { return ComponentID.MAIN_OTPOST; }
        }

        public override void ParseInfo(Hashtable info)
        {
        }
    }
}
