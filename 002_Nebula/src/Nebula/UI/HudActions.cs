/*
 * Switches a HUD actions panel. While the game is in a workshop or in the world, the toggle is
 * visible. Turning it on activates the actions panel, sets it up for Station or Space, and moves
 * this object to the end of its siblings. Game state changes and map visibility changes hide or
 * restore the toggle.
 */
namespace Nebula.UI
{
    using Game;

    using UnityEngine;
    using UnityEngine.UI;

    using Nebula.Mmo.Games;
    using Nebula.UI.Base;

    public class HudActions : MonoBehaviour
    {
        public Toggle           toggle;
        public GameActionsBase  actions;

        /// <summary>
        /// Tracks the state the listener last handled, so only real on/off transitions activate or
        /// deactivate the panel.
        /// </summary>
        bool mToggleOn = false;

        void OnEnable()
        {
            // Each subscription here is removed in OnDisable, so a disabled instance receives no
            // events.
            Events.GameStateChanged += Events_GameStateChanged;
            Events.MapToggled += Events_MapToggled;
            CanvasUIManager.PanelVisibilityChanged += CanvasUIManager_PanelVisibilityChanged;

            // The flag is synced from the toggle before the listener is attached, so a toggle that
            // is already on is not treated as newly switched on.
            mToggleOn = toggle.isOn;
            toggle.SetSingleListener(isOn =>
            {
                if (isOn && !mToggleOn)
                {
                    mToggleOn = true;
                    actions.ActivateSelf();
                    // setupType reads NetworkGame's current state, so a panel opened in a workshop
                    // is set up as Station, and anywhere else as Space.
                    actions.Setup(setupType);
                    // In Unity UI, later siblings draw on top, so the open panel is drawn over its
                    // siblings.
                    transform.SetAsLastSibling();
                }
                else if(!isOn && mToggleOn)
                {
                    mToggleOn = false;
                    actions.DeactivateSelf();
                }
            });

            // With no NetworkGame, the disconnected state is used, which hides both the toggle and
            // the panel.
            if (NetworkGame.Instance() != null)
                UpdateToggle(NetworkGame.Instance().CurrentStrategy);
            else
                UpdateToggle(GameState.NebulaGameDisconnected);
        }

        void OnDisable()
        {
            Events.GameStateChanged -= Events_GameStateChanged;
            Events.MapToggled -= Events_MapToggled;
            CanvasUIManager.PanelVisibilityChanged -= CanvasUIManager_PanelVisibilityChanged;
        }

        void CanvasUIManager_PanelVisibilityChanged(CanvasPanelType arg1, bool visible)
        {
        }

        /// <summary>
        /// Any state change switches the toggle off and resets the flag; then the new state decides
        /// whether the toggle stays visible.
        /// </summary>
        void Events_GameStateChanged(GameState oldGameState, GameState newGameState)
        {
            if (toggle.isOn)
            {
                toggle.isOn = false;
                mToggleOn = false;
            }

            UpdateToggle(newGameState);
        }

        /// <summary>
        /// While the map is shown, the toggle and panel are hidden. When the map closes, visibility
        /// is worked out again from the current state.
        /// </summary>
        void Events_MapToggled(bool visible)
        {
            if (visible)
            {
                toggle.isOn = false;
                toggle.DeactivateSelf();
                actions.DeactivateSelf();
            }
            else
            {
                UpdateToggle(NetworkGame.Instance().CurrentStrategy);
            }
        }

        /// <summary>
        /// Workshop and world states both show only the toggle and leave the panel as it is; for
        /// example, a disconnected state hides the toggle and the panel.
        /// </summary>
        void UpdateToggle(GameState newGameState)
        {
            if (newGameState == GameState.NebulaGameWorkshopEntered)
            {
                toggle.ActivateSelf();
            }
            else if (newGameState == GameState.NebulaGameWorldEntered)
            {
                toggle.ActivateSelf();
            }
            else
            {
                toggle.DeactivateSelf();
                actions.DeactivateSelf();
            }
        }

        PanelHubBase.SetupType setupType
        {
            get
            {
                if (NetworkGame.Instance().CurrentStrategy == GameState.NebulaGameWorkshopEntered)
                    return PanelHubBase.SetupType.Station;
                else
                    return PanelHubBase.SetupType.Space;
            }
        }

        /// <summary>
        /// The flag is cleared together with isOn, so the next switch-on is treated as a new
        /// transition.
        /// </summary>
        public void OffToggle ()
        {
            toggle.isOn = false;
            mToggleOn = false;
        }
    }
}
