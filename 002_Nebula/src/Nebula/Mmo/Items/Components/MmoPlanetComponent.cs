using Common;
using ExitGames.Client.Photon;

namespace Nebula.Mmo.Items.Components
{
    /// <summary>
    /// A planet that mining stations are built on: "planet_type" by number or name.
    /// </summary>
    public class MmoPlanetComponent : MmoBaseComponent
    {
        public PlanetType planetType { get; private set; }

        public override ComponentID componentID
        {
            get { return ComponentID.Planet; }
        }

        public override void ParseInfo(Hashtable info)
        {
            if (info.ContainsKey("planet_type")) planetType = info.GetEnum<PlanetType>("planet_type");
        }
    }
}
