using Nebula.Client.Inventory;
using Nebula.UI.Base;

namespace Nebula.UI
{
    /// <summary>
    /// The ship screen of the panel hub: a tapped module or the weapon shows in the item detail
    /// view.
    /// </summary>
    public class ShipStats : ShipStatsBase
    {
        public override void OnShowDetail(IInventoryObjectInfo obj)
        {
            UniversalItemDetailViewBase.Show(new ClientInventoryItem(obj, 1));
        }
    }
}
