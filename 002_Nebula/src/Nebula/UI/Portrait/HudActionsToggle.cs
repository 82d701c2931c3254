using UnityEngine;
using UnityEngine.UI;

namespace Nebula.UI.Portrait
{
    /// <summary>
    /// The actions toggle of a portrait view, as FindCoalitionViewPortrait has its own: on shows
    /// the action panel of the action type for the source view (whose selection it acts on), off
    /// closes it, and the toggle goes off when the panel is closed elsewhere (an action done, or
    /// another view's toggle).
    /// </summary>
    public class HudActionsToggle : MonoBehaviour
    {
        public Toggle actionsToggle;
        public HudActionsView.HudActionType actionType;
        public MonoBehaviour source;

        private void OnEnable()
        {
            CanvasUIManager.PanelVisibilityChanged += CanvasUIManager_PanelVisibilityChanged;
            actionsToggle.SetSingleListener(isOn =>
            {
                if (isOn)
                    MainCanvas.Get.Show(CanvasPanelType.PortraitHudActionsView, new HudActionsView.Data { actionType = actionType, source = source }, null);
                else
                    MainCanvas.Get.Destroy(CanvasPanelType.PortraitHudActionsView);
            });
        }

        private void OnDisable()
        {
            CanvasUIManager.PanelVisibilityChanged -= CanvasUIManager_PanelVisibilityChanged;
        }

        private void CanvasUIManager_PanelVisibilityChanged(CanvasPanelType panelType, bool visible)
        {
            if (panelType == CanvasPanelType.PortraitHudActionsView && !visible)
                actionsToggle.SetOn(false);
        }
    }
}
