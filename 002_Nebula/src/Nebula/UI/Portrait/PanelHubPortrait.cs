using Nebula.UI.Base;

namespace Nebula.UI.Portrait
{
    /// <summary>
    /// The portrait panel hub: each view type loads the prefab that the portrait canvas manager
    /// lists for it.
    /// </summary>
    public class PanelHubPortrait : PanelHubBase
    {
        protected override void InitViews()
        {
            foreach (var view in new PortraitCanvasUIManager(MainCanvas.Get).panelHubPrefabs)
            {
                AddView(view.viewType, view.path);
            }
        }
    }
}
