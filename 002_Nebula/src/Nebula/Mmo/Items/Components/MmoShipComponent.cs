using Common;
using ExitGames.Client.Photon;

namespace Nebula.Mmo.Items.Components
{
    /// <summary>
    /// The object is a ship; "model" is its ship model id.
    /// </summary>
    public class MmoShipComponent : MmoBaseComponent
    {
        public string model { get; private set; }

        public override ComponentID componentID
        {
            get { return ComponentID.bot_ship; }
        }

        public override void ParseInfo(Hashtable info)
        {
            model = info.GetValue<string>("model", model);
        }
    }
}
