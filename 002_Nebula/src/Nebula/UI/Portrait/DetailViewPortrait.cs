using Nebula.Client.Inventory;
using Nebula.Keyboard;
using Nebula.UI.Base;
using ServerClientCommon;
using UnityEngine;

namespace Nebula.UI.Portrait
{
    /// <summary>
    /// The portrait detail panel the actions panel opens: the detail of an inventory item or of a
    /// consumable; the close button and Escape close it.
    /// </summary>
    public class DetailViewPortrait : BaseView, IModalView
    {
        public DetailViewBase detailView;

        public override void Setup(object objData)
        {
            if (objData is ClientInventoryItem)
            {
                detailView.SetDetail((ClientInventoryItem)objData);
            }
            else if (objData is ConsumableItem)
            {
                detailView.SetConsumable((ConsumableItem)objData);
            }
        }

        public void OnCloseButton()
        {
            MainCanvas.Get.Destroy(CanvasPanelType.PortraitDetailView);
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
