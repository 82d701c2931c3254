/*
 * Keeps the weapon's optimal distance and difficulty. They are updated in place each time
 * MmoItem.SetComponents passes a table for this component.
 */
using Common;
using ExitGames.Client.Photon;

namespace Nebula.Mmo.Items.Components
{
    /// <summary>
    /// The ship's weapon: "optimal_distance", and "difficulty" by number or name.
    /// </summary>
    public class MmoWeaponComponent : MmoBaseComponent
    {
        public float optimalDistance { get; private set; }
        public Difficulty difficulty { get; private set; }

        public override ComponentID componentID
        {
            get { return ComponentID.SHIP_WEAPON; }
        }

        public override void ParseInfo(Hashtable info)
        {
            optimalDistance = info.GetValue<float>("optimal_distance", optimalDistance);
            // Difficulty changes only when the table has the key. Otherwise it keeps its last
            // value, or the enum's default before any table set it.
            if (info.ContainsKey("difficulty")) difficulty = info.GetEnum<Difficulty>("difficulty");
        }
    }
}
