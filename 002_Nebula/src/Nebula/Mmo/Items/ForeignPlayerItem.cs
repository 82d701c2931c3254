using Nebula.Mmo.Games;

namespace Nebula.Mmo.Items
{
    /// <summary>
    /// The ship of another player in the world.
    /// </summary>
    public class ForeignPlayerItem : ForeignItem
    {
        public ForeignPlayerItem(string id, byte type, NetworkGame game, string name, object[] inComponents, float size, int subZone)
            : base(id, type, game, name, inComponents, size, subZone)
        {
        }
    }
}
