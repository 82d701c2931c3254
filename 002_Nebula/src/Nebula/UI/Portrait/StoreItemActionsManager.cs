using Nebula.Client.Inventory;
using Nebula.Mmo.Games;
using Nebula.UI.Base;
using UnityEngine.UI;

namespace Nebula.UI.Portrait
{
    /// <summary>
    /// Buttons for the player's own auction listing selected in the store view: edit price,
    /// remove from the auction, then detail. With nothing selected every button is hidden.
    /// </summary>
    public class StoreItemActionsManager : BaseItemActionsManager
    {
        public StoreItemActionsManager(Button[] buttons, HudActionsView.Data data)
            : base(buttons, data)
        {
        }

        public override void Setup()
        {
            var store = CheckData() ? data.source as MyStoreViewBase : null;
            if (store == null || store.selected == null)
            {
                DeactivateFrom(0);
                return;
            }

            var listing = store.selected;
            StartIndex();
            SetButton(current, HudUtils.instance.mStrResEditPrice, () =>
            {
                MainCanvas.Get.Show(CanvasPanelType.EditPriceView, listing);
                CloseSelf();
            });
            Next();
            SetButton(current, HudUtils.instance.mStrResDeleteFromAuction, () =>
            {
                SelectCharacterGame.Instance().RemoveAuctionItem(listing.storeItemID);
                CloseSelf();
            });
            Next();
            DetailButton(new ClientInventoryItem(InventoryObjectInfoFactory.Get(listing.objectInfo), listing.count));
            DeactivateNext();
        }
    }
}
