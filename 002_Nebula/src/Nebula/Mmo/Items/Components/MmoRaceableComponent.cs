using Common;
using ExitGames.Client.Photon;

namespace Nebula.Mmo.Items.Components
{
    /// <summary>
    /// The race an object belongs to: "race" by number or name.
    /// </summary>
    public class MmoRaceableComponent : MmoBaseComponent
    {
        public Race race { get; private set; }

        public override ComponentID componentID
        {
            get { return ComponentID.RACE; }
        }

        public override void ParseInfo(Hashtable info)
        {
            if (info.ContainsKey("race")) race = info.GetEnum<Race>("race");
        }
    }
}
