/*
 * A consumables list whose selection updates both the buy actions and the detail panel with the
 * selected item.
 */
using Nebula.UI.Base;

namespace Nebula.UI
{
	public class ConsumableItemsView : ConsumableViewBase
	{
		public ConsumableActions actions;
		public InventoryItemDetailView details;

		protected override void UpdateActions()
		{
			actions.SetItem(selected);
			details.SetConsumable(selected);
		}
	}
}
