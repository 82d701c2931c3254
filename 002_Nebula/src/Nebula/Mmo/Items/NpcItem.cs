using Common;
using Nebula.Mmo.Games;

namespace Nebula.Mmo.Items
{
    /// <summary>
    /// A bot of the world; its sub type comes from its bot component, its target from the server's
    /// properties.
    /// </summary>
    public class NpcItem : ForeignItem
    {
        public NpcItem(string id, byte type, NetworkGame game, string name, object[] inComponents, float size, int subZone)
            : base(id, type, game, name, inComponents, size, subZone)
        {
        }

        public BotItemSubType SubType
        {
            get
            {
                var b = bot;
                return b != null && b.botSubType.HasValue ? b.botSubType.Value : BotItemSubType.UNKNOWN;
            }
        }
    }
}
