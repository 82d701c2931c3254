/*
 * Inventory panel that closes on Escape and shows each item selected in the base view in its
 * detail panel.
 */
using UnityEngine;
using Nebula.Client.Inventory;
using Nebula.Keyboard;
using Nebula.UI.Base;

namespace Nebula.UI
{
    public class UniversalInventoryView : UniversalInventoryViewBase, IModalView
    {
        public InventoryItemDetailView detailView;

        public void OnCommand(KeyboardCommand command)
        {
            if (command.code == KeyCode.Escape)
            {
                OnCloseButton();
            }
        }

        protected override void OnItemSelected()
        {
            detailView.SetDetail(selected);
        }
    } 
}
