/*
 * Portrait auction view with a toggle that opens the HUD actions panel for the auction, passing
 * itself as the source, and closes the panel when switched off. Panel visibility events keep the
 * toggle in step when the panel is opened or closed elsewhere. Handlers are added in OnEnable and
 * removed in OnDisable, each after the base version runs.
 */
using UnityEngine;
using UnityEngine.UI;

using Nebula.UI.Base;

namespace Nebula.UI.Portrait
{
using Nebula;

public class AuctionViewPortrait : AuctionViewBase
{
	public Toggle actionsToggle;

	override public void OnEnable()
	{
		base.OnEnable();
		
		CanvasUIManager.PanelVisibilityChanged += CanvasUIManager_PanelVisibilityChanged;
		
		actionsToggle.SetSingleListener((bool isOn) =>
		{
			if (isOn)
			{
				MainCanvas.Get.Show(CanvasPanelType.PortraitHudActionsView, new HudActionsView.Data()
				{
					actionType	= HudActionsView.HudActionType.Auction,
					source		= this
				}, null);
			}
			else
				MainCanvas.Get.Destroy(CanvasPanelType.PortraitHudActionsView);
		});

		UpdateActions();
	}

	override public void OnDisable()
	{
		base.OnDisable();
		CanvasUIManager.PanelVisibilityChanged -= CanvasUIManager_PanelVisibilityChanged;
	}
	
	/// <summary>
	/// Writes isOn only when it differs from the panel's visibility; other panel types are ignored.
	/// </summary>
	void CanvasUIManager_PanelVisibilityChanged(CanvasPanelType panelType, bool visible)
	{
		if (panelType == CanvasPanelType.PortraitHudActionsView)
		{
			if (visible)
			{
				if (actionsToggle.isOn == false)
					actionsToggle.isOn = true;
			}
			else
			{
				if (actionsToggle.isOn == true)
					actionsToggle.isOn = false;
			}
		}
	}

	/// <summary>
	/// Always enables the toggle; the selection state does not affect it.
	/// </summary>
	override protected void UpdateActions()
	{
		actionsToggle.interactable = true;
	}
}
}
