/*
 * Keeps the portrait chat panel drawn above its sibling panels and decides whether its open button
 * is shown. While enabled it listens to panel-visibility and game-state events, and it
 * unsubscribes on disable. The latest game state is kept in state, so OnClosePress hides the open
 * button in the workshop state and shows it in any other state.
 */
using UnityEngine;
namespace Nebula.UI.Portrait;

public class ChatPanelPortrait : ChatPanel
{
	private GameState state;

	public override void OnEnable()
	{
		base.OnEnable();

		CanvasUIManager.PanelVisibilityChanged += CanvasUIManager_PanelVisibilityChanged;
		Events.GameStateChanged += Events_GameStateChanged;
		// In Unity's UI the last child of a parent is drawn on top, so enabling the panel brings
		// it to the front.
		transform.SetAsLastSibling();
	}

	public override void OnDisable()
	{
		base.OnDisable();

		CanvasUIManager.PanelVisibilityChanged -= CanvasUIManager_PanelVisibilityChanged;
		Events.GameStateChanged -= Events_GameStateChanged;
	}

	public void OnClosePress()
	{
		if (state == GameState.NebulaGameWorkshopEntered)
		{
			OpenButton.gameObject.SetActive(false);
		}
		else
		{
			OpenButton.gameObject.SetActive(true);
		}
	}

	public void SetActiveOpenButton(bool b = true)
	{
		OpenButton.gameObject.SetActive(b);
	}

	void CanvasUIManager_PanelVisibilityChanged(CanvasPanelType panelType, bool visible)
	{
		if (visible && (panelType == CanvasPanelType.ChatView) || (panelType == CanvasPanelType.ControlHUDView))
			transform.SetAsLastSibling();
	}

	void Events_GameStateChanged(GameState oldState, GameState newState)
	{
		state = newState;

		if (newState == GameState.NebulaGameWorkshopEntered)
			OpenButton.gameObject.SetActive(false);
	}
}
