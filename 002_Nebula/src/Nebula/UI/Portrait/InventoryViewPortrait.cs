using Common;
using Nebula.Client.Inventory;
using Nebula.Mmo.Games;
using UnityEngine.UI;

namespace Nebula.UI.Portrait
{
    /// <summary>
    /// The portrait inventory: the list of the inventory view, whose selected row gets its actions
    /// in the shared actions panel (cargo in space or at the station, station hold, bank), opened
    /// and closed by the actions toggle and kept in step with it.
    /// </summary>
    public class InventoryViewPortrait : InventoryView
    {
        public Toggle actionsToggle;

        public override void OnEnable()
        {
            base.OnEnable();
            // An actions panel still open acts on the view shown before (another tab's): it closes.
            MainCanvas.Get.Destroy(CanvasPanelType.PortraitHudActionsView);
            CanvasUIManager.PanelVisibilityChanged += CanvasUIManager_PanelVisibilityChanged;
            actionsToggle.SetSingleListener((bool isOn) =>
            {
                if (isOn && selected != null)
                {
                    ShowActions();
                }
                else if (!isOn)
                {
                    MainCanvas.Get.Destroy(CanvasPanelType.PortraitHudActionsView);
                }
            });
            actionsToggle.interactable = selected != null;
        }

        public override void OnDisable()
        {
            base.OnDisable();
            CanvasUIManager.PanelVisibilityChanged -= CanvasUIManager_PanelVisibilityChanged;
        }

        /// <summary>The selection has no detail or buttons of its own here: the open actions panel shows its actions.</summary>
        public override void SetItemDetails(ClientInventoryItem item)
        {
            Select(item);
            actionsToggle.interactable = item != null;
            if (actionsToggle.isOn && item == null)
            {
                actionsToggle.isOn = false;
            }
            else if (actionsToggle.isOn)
            {
                ShowActions();
            }
        }

        private void ShowActions()
        {
            MainCanvas.Get.Show(CanvasPanelType.PortraitHudActionsView, new HudActionsView.Data { actionType = actionType, source = this });
        }

        private HudActionsView.HudActionType actionType
        {
            get
            {
                switch (currentType)
                {
                    case InventoryType.Station:
                        return HudActionsView.HudActionType.Station;
                    case InventoryType.Bank:
                        return HudActionsView.HudActionType.Bank;
                    default:
                        return NetworkGame.Instance().CurrentStrategy == GameState.NebulaGameWorkshopEntered
                            ? HudActionsView.HudActionType.CargoStation : HudActionsView.HudActionType.CargoSpace;
                }
            }
        }

        private void CanvasUIManager_PanelVisibilityChanged(CanvasPanelType panelType, bool visible)
        {
            if (panelType == CanvasPanelType.PortraitHudActionsView && actionsToggle.isOn != visible)
            {
                actionsToggle.isOn = visible;
            }
        }
    }
}
