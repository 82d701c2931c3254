/*
 * An auction panel that shows the chosen lot in a detail view and rebuilds its action buttons
 * through AuctionActions.
 */
using Nebula.Client;
using Nebula.Client.Auction;
using Nebula.Client.Inventory;
using Nebula.UI.Base;

namespace Nebula.UI
{
	public class AuctionView : AuctionViewBase
	{
		public InventoryItemDetailView detailView;
		public AuctionActions actions;

		protected override void UpdateActions()
		{
			actions.UpdateButtons();
		}

		public override void SetDetails(AuctionItem item)
		{
			base.SetDetails(item);
			// selected is checked after the base call; when it is null, the detail view keeps its
			// previous content.
			if (selected != null)
			{
				var info = InventoryObjectInfoFactory.Get(selected.objectInfo);
				var inventoryItem = new ClientInventoryItem(info, selected.count);
				detailView.SetDetail(inventoryItem);
			}
		}
	}
}
