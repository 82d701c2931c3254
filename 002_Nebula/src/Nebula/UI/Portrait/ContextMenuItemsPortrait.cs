/*
 * Closes the portrait context menu by destroying its panel. CloseItems and DestroySelf both end in
 * that one call.
 */
using Nebula.Client.Inventory;
using Nebula.Mmo.Games;
using UnityEngine;
using UnityEngine.UI;

namespace Nebula.UI.Portrait
{
    public class ContextMenuItemsPortrait : Base.ContextMenuItemsBase
    {
        protected override void DestroySelf()
        {
            MainCanvas.Get.Destroy(CanvasPanelType.PortraitContextMenuItems);
        }

		protected override void CloseItems()
		{
			DestroySelf();
		}
    }
}
