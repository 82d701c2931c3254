/*
 * Keeps the ship's current and maximum energy from the server's component table.
 * MmoItem.SetComponents reuses this instance, so each later table updates it.
 */
using Common;
using ExitGames.Client.Photon;

namespace Nebula.Mmo.Items.Components
{
    /// <summary>
    /// Ship energy: "current_energy" and "max_energy".
    /// </summary>
    public class MmoEnergyComponent : MmoBaseComponent
    {
        public float currentEnergy { get; private set; }
        public float maxEnergy { get; private set; }

        public override ComponentID componentID
        {
            get { return ComponentID.energy; }
        }

        public override void ParseInfo(Hashtable info)
        {
            // Each field's previous value is passed as the fallback for a missing key.
            currentEnergy = info.GetValue<float>("current_energy", currentEnergy);
            maxEnergy = info.GetValue<float>("max_energy", maxEnergy);
        }
    }
}
