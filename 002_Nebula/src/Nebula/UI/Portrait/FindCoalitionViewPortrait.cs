/*
 * Portrait coalition search view whose actionsToggle opens and closes the portrait HUD actions
 * panel. It passes itself as the source, so FindCoalitionViewActionsManager can read its selected
 * coalition. While enabled, it listens for panel visibility changes and copies them back onto the
 * toggle. UpdateActions decides whether the toggle can be used.
 */
using Game.Space;
using Nebula;
using Nebula.Client.Guilds;
using Nebula.Mmo;
using Nebula.UI;
using Nebula.UI.Base;
using Nebula.UI.Portrait;
using UnityEngine;
using UnityEngine.UI;


namespace Nebula.UI.Portrait
{
    public class FindCoalitionViewPortrait : FindCoalitionViewBase
    {
        public Toggle actionsToggle;

        public override void OnEnable()
        {
            base.OnEnable();
            // Subscribing to a static event; the matching unsubscribe in OnDisable stops a
            // disabled view from still being called.
            CanvasUIManager.PanelVisibilityChanged += CanvasUIManager_PanelVisibilityChanged;

            actionsToggle.SetSingleListener
            (
                isOn =>
                {
                    if (isOn)
                        MainCanvas.Get.Show(CanvasPanelType.PortraitHudActionsView, new HudActionsView.Data
                        {
                            actionType = HudActionsView.HudActionType.FindCoalition,
                            source = this
                        }, null);
                    else
                        MainCanvas.Get.Destroy(CanvasPanelType.PortraitHudActionsView); 
                }
            );
        }

        public override void OnDisable()
        {
            base.OnDisable();
            CanvasUIManager.PanelVisibilityChanged -= CanvasUIManager_PanelVisibilityChanged;
        }

        private void CanvasUIManager_PanelVisibilityChanged(CanvasPanelType panelType, bool visible)
        {
            // Keeps the toggle in step when the actions panel is shown or closed by other code.
            if (panelType == CanvasPanelType.PortraitHudActionsView)
                actionsToggle.SetOn(visible);
        }

        protected override void UpdateActions(FoundedGuild foundedGuild)
        {
            // This value is overwritten below, so the toggle's state depends only on whether the
            // player has a guild.
            actionsToggle.interactable = selected == null ? false : true;

            Debug.Log($"Update coalition actions".Color("yellow"));
            // Matches the guild check in the actions manager: a player who is already in a guild
            // cannot open the join action.
            if (GameData.instance.guildExists)
                actionsToggle.interactable = false;
            else
                actionsToggle.interactable = true;

        }
    }
}
