using Common;
using ExitGames.Client.Photon;

namespace Nebula.Mmo.Items.Components
{
    /// <summary>
    /// A bot: "sub_type" is its BotItemSubType (number or name); null until the server names one.
    /// </summary>
    public class MmoBotComponent : MmoBaseComponent
    {
        public BotItemSubType? botSubType { get; private set; }

        public override ComponentID componentID
        {
            get { return ComponentID.BOT; }
        }

        public override void ParseInfo(Hashtable info)
        {
            if (info.ContainsKey("sub_type"))
            {
                botSubType = info.GetEnum<BotItemSubType>("sub_type");
            }
        }
    }
}
