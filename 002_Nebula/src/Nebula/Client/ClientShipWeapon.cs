using Nebula.Client.Inventory;
using Nebula.Client.Inventory.Objects;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client
{
    /// <summary>
    /// The weapon fitted on the player's ship. Keys: "weapon" (the weapon's table, see
    /// InventoryObjectInfoFactory; missing when none is fitted), "optimal_distance" (float, the
    /// ship's optimal fire distance with all bonuses).
    /// </summary>
    public class ClientShipWeapon
    {
        public WeaponInventoryObjectInfo WeaponObject { get; private set; }

        public float optimalDistance { get; private set; }

        public bool HasWeapon
        {
            get { return WeaponObject != null; }
        }

        public void ParseInfo(Hashtable info)
        {
            if (info == null)
            {
                return;
            }
            WeaponObject = InventoryObjectInfoFactory.Get(info["weapon"] as Hashtable) as WeaponInventoryObjectInfo;
            optimalDistance = info.GetValue<float>("optimal_distance", 0f);
        }
    }
}
