/*
 * Opens the item detail panel through MainCanvas and passes the inventory item as its setup
 * argument.
 */
using Game.Space;
using Nebula.Client.Inventory;

namespace Nebula.UI.Base
{
	public class UniversalItemDetailViewBase : BaseView
	{
		public DetailViewBase detailView;

		public static void Show(ClientInventoryItem inventoryItem)
		{
			MainCanvas.Get.Show(CanvasPanelType.UniversalItemDetailView, inventoryItem);
		}
	}
}
