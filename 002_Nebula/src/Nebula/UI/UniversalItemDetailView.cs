/*
 * Modal panel showing one item's details: Setup takes the item, and Escape or the close button
 * asks MainCanvas to destroy this panel type.
 */
using UnityEngine;
using Nebula.Client.Inventory;
using Nebula.Keyboard;
using Nebula.UI.Base;

namespace Nebula.UI
{
    public class UniversalItemDetailView : UniversalItemDetailViewBase, IModalView
    {
        public override void Setup(object objData)
        {
            // The exact type is compared, so a subclass of ClientInventoryItem is also rejected;
            // invalid data is only logged.
            if (objData == null || objData.GetType() != typeof(ClientInventoryItem))
            {
                Debug.Log(string.Format("Invalid init data UniversalDetailView"));
                return;
            }

            ClientInventoryItem item = objData as ClientInventoryItem;

            detailView.SetDetail(item);
        }

        public void OnCloseButton()
        {
            Game.Space.Singleton<MainCanvas>.Get.Destroy(CanvasPanelType.UniversalItemDetailView);
        }

        public void OnCommand(KeyboardCommand command)
        {
            if (command.code == KeyCode.Escape)
            {
                OnCloseButton();
            }
        }
    }
}
