/*
 * Store view for the player's own listings, which drives the StoreActions buttons and fills a
 * detail panel for the selected item.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Space;
using Nebula.Client;
using Nebula.UI.Base;
using Nebula.Client.Inventory;

namespace Nebula.UI
{
    public class MyStoreView : MyStoreViewBase
    {
        public InventoryItemDetailView detailView;
        public StoreActions actions;

        protected override void UpdateActions()
        {
            // Rebuilds the action buttons whenever the base view reports a change in selection.
            actions.UpdateButtons();
        }

        public override void SetDetails(Client.Store.StoreItem item)
        {
            base.SetDetails(item);

            // Checks selected after the base call, since a null item clears the selection and
            // leaves the detail panel as it is.
            if(selected != null) {
                detailView.SetDetail(new ClientInventoryItem(Nebula.Client.Inventory.InventoryObjectInfoFactory.Get(selected.objectInfo), selected.count));
            }
        }
    }
}
