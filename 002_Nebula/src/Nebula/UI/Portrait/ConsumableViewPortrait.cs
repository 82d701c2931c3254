/*
 * Portrait consumable view whose toggle opens and closes the item actions panel, kept in sync with
 * that panel's visibility. Turning the toggle on with an item selected shows
 * PortraitHudActionsView with the Consumables type and this view as its source.
 * ConsumableItemActionsManager then reads the selection from that source. When the panel is shown
 * or destroyed by other code, the visibility handler sets the toggle to match.
 */
using Nebula.Client.Inventory;
using UnityEngine;
using UnityEngine.UI;

namespace Nebula.UI.Portrait
{
    public class ConsumableViewPortrait : Base.ConsumableViewBase
    {
        public Toggle actionsToggle;

        public override void OnEnable()
        {
            base.OnEnable();

			CanvasUIManager.PanelVisibilityChanged += CanvasUIManager_PanelVisibilityChanged;

            actionsToggle.SetSingleListener((bool isOn) =>
                {
                    // With no selection the toggle's change neither shows nor destroys the panel.
                    if (selected != null)
                    {
                        if (isOn)
                        {
							MainCanvas.Get.Show(CanvasPanelType.PortraitHudActionsView,
								new HudActionsView.Data
								{
									actionType = HudActionsView.HudActionType.Consumables,
									source = this
								});
                        }
                        else
                        {
                            MainCanvas.Get.Destroy(CanvasPanelType.PortraitHudActionsView);
                        }
                    }
                });

            UpdateActions();
        }

		public override void OnDisable()
		{
			base.OnDisable();

			CanvasUIManager.PanelVisibilityChanged -= CanvasUIManager_PanelVisibilityChanged;
		}

		void CanvasUIManager_PanelVisibilityChanged(CanvasPanelType panelType, bool visible)
		{
			if (panelType == CanvasPanelType.PortraitHudActionsView)
			{
				if (visible)
				{
					// isOn is only assigned when it differs, so the handler changes the toggle
					// only when the toggle and the panel disagree.
					if (!actionsToggle.isOn)
					{
						actionsToggle.isOn = true;
					}
				}
				else
				{
					if (actionsToggle.isOn)
					{
						actionsToggle.isOn = false;
					}
				}
			}
		}

        protected override void UpdateActions()
        {
            // The toggle is locked when nothing is selected or store credits are below the price.
            // For example, 40 credits against a price of 50 disables it.
            if (selected == null || GameData.instance.store.credits < selected.price)
            {
                actionsToggle.interactable = false;
            }
            else
            {
                actionsToggle.interactable = true;
            }
        }
    }
}
