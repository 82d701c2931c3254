/*
 * Drives the HUD action bar. Setup chooses a space or station layout, turns buttons on or off, and
 * then wires each button to a virtual handler that subclasses can override. Most handlers toggle
 * panels on the shared MainCanvas singleton, play a UI sound, or delay opening through WaitView
 * with a half-second timeout. While the component is enabled it listens to
 * CanvasUIManager.PanelVisibilityChanged and tints the matching button image, so open panels stand
 * out. The store button is destroyed on enable, so later store branches find it null.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;
using Common;
using Game.Utility;
using Nebula;
using Nebula.Client;
using Nebula.Mmo.Games;
using Nebula.Mmo.Items;
using Nebula.Mmo.Items.Components;
using Nebula.Client.Inventory;
using Nebula.Client.Inventory.Objects;
using Nebula.Resources;
using UnityEngine.Events;

namespace Nebula.UI.Base
{
    public class GameActionsBase : MonoBehaviour
    {
        public UnityEngine.UI.Button mapButton;
        public UnityEngine.UI.Button storeButton;
        public UnityEngine.UI.Button settingsButton;
        public UnityEngine.UI.Button panelHubButton;
        public UnityEngine.UI.Button groupButton;
        public UnityEngine.UI.Button notificationButton;
        public UnityEngine.UI.Button objectListButton;
        public UnityEngine.UI.Button helpButton;
        public UnityEngine.UI.Button exitStationButton;
        public UnityEngine.UI.Button contextMenuButton;
        public UnityEngine.UI.Button adShow;

        /// <summary>
        /// These icons are recoloured by MainCanvas_PanelVisibilityChanged. Any left unassigned are
        /// skipped there, because a null image is ignored.
        /// </summary>
        public UnityEngine.UI.Image settingsImage;
        public UnityEngine.UI.Image notificationsImage;
        public UnityEngine.UI.Image groupsImage;
        public UnityEngine.UI.Image objectListImage;
        public UnityEngine.UI.Image panelHubImage;
		public virtual void OnEnable()
		{
            // The store button is removed from the scene on every enable and the field is cleared.
            // After that, SetupStation, SetupSpace and SetHandlers all take their null path for
            // it.
            if (storeButton != null)
            {
                Destroy(storeButton.gameObject);
                storeButton = null;
            }
            // Subscribed here and removed again in OnDisable, so the static event holds no handler
            // for a disabled bar.
            CanvasUIManager.PanelVisibilityChanged += MainCanvas_PanelVisibilityChanged;
            // The ad timer is initialised only when both the ad button and its AdShowTimer
            // component exist. The value passed comes from AdsManager checking the user's ad timer
            // setting.
            if (adShow)
            {
                var ad = AdsManager.IsAdsTime(Unity.UserSettings.instance.isADSTimer);
                AdShowTimer timer = adShow. GetComponent<AdShowTimer>();
                if (timer)
                {
                    timer.Init(ad.isMin());
                }
            }
            
		}

		public virtual void OnDisable()
		{
			CanvasUIManager.PanelVisibilityChanged -= MainCanvas_PanelVisibilityChanged;
		}
		
        /// <summary>
        /// Any setup type other than Space falls through to the station layout.
        /// </summary>
        public void Setup(PanelHubBase.SetupType setupType)
        {
			if (setupType == PanelHubBase.SetupType.Space)
			{
                SetupSpace();
            }
            else
            {
                SetupStation();
            }
        }

        /// <summary>
        /// Station layout hides map, group, object list and context menu, and shows exit-station.
        /// Handlers are rebound on every call.
        /// </summary>
        public virtual void SetupStation()
        {
            if (storeButton != null)
            {
                storeButton.ActivateSelf();
            }
            mapButton.DeactivateSelf();
            settingsButton.ActivateSelf();
            panelHubButton.ActivateSelf();
            groupButton.DeactivateSelf();
            objectListButton.DeactivateSelf();
            helpButton.ActivateSelf();
            exitStationButton.ActivateSelf();
            contextMenuButton.DeactivateSelf();

            SetHandlers();
        }

        /// <summary>
        /// Space layout shows the navigation buttons and hides exit-station, the reverse of the
        /// station case for that button.
        /// </summary>
        public virtual void SetupSpace()
        {
            if(storeButton != null)
            {
                storeButton.ActivateSelf();
            }
            mapButton.ActivateSelf();
            settingsButton.ActivateSelf();
            panelHubButton.ActivateSelf();
            groupButton.ActivateSelf();
            notificationButton.ActivateSelf();
            objectListButton.ActivateSelf();
            helpButton.ActivateSelf();
            exitStationButton.DeactivateSelf();
            contextMenuButton.ActivateSelf();
            SetHandlers();


        }

        /// <summary>
        /// Binds each button to its virtual handler through a lambda, so a subclass override is
        /// what runs. Store and ad buttons are optional and bound only when present; every other
        /// button field must be assigned.
        /// </summary>
        protected virtual void SetHandlers()
        {
            if (storeButton)
            {
                storeButton.SetSingleListener(() => OnStoreButton());
            }
            mapButton.SetSingleListener(() => OnMapButton());
            settingsButton.SetSingleListener(() => OnSettingsButton());
            panelHubButton.SetSingleListener(() => OnPanelHubButton());
            groupButton.SetSingleListener(() => OnGroupButton());
            notificationButton.SetSingleListener(() => OnNotificationButton());
            objectListButton.SetSingleListener(() => OnObjectListButton());
            helpButton.SetSingleListener(() => OnHelpButton());
            exitStationButton.SetSingleListener(() => OnExitStationButton());

            if (adShow != null)
            {
                adShow.SetSingleListener(() => OnAdShow());
            }
                
        }

        /// <summary>
        /// Opens the ad popup only when a NetworkGame instance exists. The prefab is loaded from
        /// Resources on each click and parented to the main canvas with worldPositionStays false,
        /// so it keeps its prefab layout in canvas space.
        /// </summary>
        void OnAdShow()
        {
            NetworkGame game = NetworkGame.Instance();
            if (game == null)
            {
                return;
            }
            GameObject adWindowPopup = UnityEngine.Resources.Load<GameObject>("Prefabs/UI/AdsWindowPopup");
            GameObject adsWindow = Instantiate(adWindowPopup);
            adsWindow.transform.SetParent(MainCanvas.Get.transform, false);
        }

        /// <summary>
        /// Asks for confirmation first. On yes, every managed singleton is destroyed before the
        /// store scene loads; on no, the empty callback just lets the box close.
        /// </summary>
        protected virtual void OnStoreButton()
        {
            Game.Space.Singleton<MainCanvas>.Get.MessageBox(
                string.Empty,
                this.ResourceString("buy_pass_warn"), HudUtils.instance.mStrYes,
                () =>
                {
                    SingletonManager.ManagedDestroyAll();
                    Application.LoadLevel("store");
                }, HudUtils.instance.mStrNo,
                () =>
                {
                });
        }

        protected virtual void OnExitStationButton()
        {
            Game.Space.Singleton<AudioControloller>.Get.PlayUI(UISoundType.ButtonClick);
            Operations.ExitWorkshop(G.Game);
        }

        protected virtual void OnHelpButton()
        {
            Game.Space.Singleton<MainCanvas>.Get.Show(CanvasPanelType.Help);
            Game.Space.Singleton<AudioControloller>.Get.PlayUI(UISoundType.ButtonClick);
        }

        /// <summary>
        /// Destroys the object list panel when it exists and shows it otherwise. The notification
        /// and group handlers follow the same pattern.
        /// </summary>
        protected virtual void OnObjectListButton()
        {
            MainCanvas mainCanvas = Game.Space.Singleton<MainCanvas>.Get;
            if (mainCanvas.Exists(CanvasPanelType.ObjectListPanel))
            {
                mainCanvas.Destroy(CanvasPanelType.ObjectListPanel);
            }
            else
            {
                mainCanvas.Show(CanvasPanelType.ObjectListPanel);
            }
            return;
        }

        protected virtual void OnNotificationButton()
        {
            MainCanvas mainCanvas = Game.Space.Singleton<MainCanvas>.Get;
            if (mainCanvas.Exists(CanvasPanelType.NotificationPanel))
            {
                mainCanvas.Destroy(CanvasPanelType.NotificationPanel);
            }
            else
            {
                mainCanvas.Show(CanvasPanelType.NotificationPanel);
            }
            return;
        }

        protected virtual void OnGroupButton()
        {
            MainCanvas mainCanvas = Game.Space.Singleton<MainCanvas>.Get;
            if (mainCanvas.Exists(CanvasPanelType.Group))
            {
                AudioControloller.Get.PlayUI(UISoundType.ButtonClick);
                Game.Space.Singleton<MainCanvas>.Get.Destroy(CanvasPanelType.Group);
            }
            else
            {
                AudioControloller.Get.PlayUI(UISoundType.ButtonClick);
                Game.Space.Singleton<MainCanvas>.Get.Show(CanvasPanelType.Group);
            }
            return;
        }

        /// <summary>
        /// Closing always works. Opening the panel hub requires the active game to be GameType.Game
        /// and the network state to be inside a world or a workshop; in any other state the click
        /// does nothing.
        /// </summary>
        protected virtual void OnPanelHubButton()
        {
            MainCanvas ui = MainCanvas.Get;
            if (ui.Exists(CanvasPanelType.PanelHub))
            {
                ui.Destroy(CanvasPanelType.PanelHub);
                Game.Space.Singleton<AudioControloller>.Get.PlayUI(UISoundType.Panel);
                return;
            }

            if (Game.Space.Singleton<MmoEngine>.Get.ActiveGame == GameType.Game)
            {
                GameState gameState = NetworkGame.Instance().CurrentStrategy;
                if (gameState == GameState.NebulaGameWorldEntered || gameState == GameState.NebulaGameWorkshopEntered)
                {
                    if (!ui.Exists(CanvasPanelType.PanelHub))
                    {
                        // Opening is delayed through WaitView with a 0.5 s timeout, and the panel
                        // sound plays inside the same callback that shows the panel.
                        WaitView.Create(() =>
                        {
                            ui.Show(CanvasPanelType.PanelHub);
                            Game.Space.Singleton<AudioControloller>.Get.PlayUI(UISoundType.Panel);
                        }, timeout: 0.5f);
                    }
                    return;
                }
            }

        }


        protected virtual void OnSettingsButton()
        {
            Game.Space.Singleton<AudioControloller>.Get.PlayUI(UISoundType.ButtonClick);
            Game.Space.Singleton<MainCanvas>.Get.Show(CanvasPanelType.SelectSettings);
        }

        protected virtual void OnMapButton()
        {
            ShowMap();
        }

        /// <summary>
        /// Static, so the map can be opened without a bar instance. The map opens only when
        /// PlayerInNotCombat is true; otherwise a purple combat error string is added to the canvas
        /// log.
        /// </summary>
        public static void ShowMap()
        {
            if (PlayerInNotCombat())
            {
                // The worlds' owners and players are asked again while the wait view is up.
                NetworkGame.Instance().GetWorlds();
                WaitView.Create(() =>
                {
                    MapController.Show();
                    Game.Space.Singleton<AudioControloller>.Get.PlayUI(UISoundType.Panel);
                }, timeout: 0.5f);
            }
            else
            {
                Game.Space.Singleton<MainCanvas>.Get.logView.Add(Game.Space.Singleton<MainCanvas>.Get.ResourceString("combat_map_error").Color("purple"));
            }


        }

        #region Panels
        /// <summary>
        /// Maps five panel types to their images; any other panel type leaves image null and
        /// nothing changes. A visible panel tints its image orange (253, 150, 28), and a hidden one
        /// resets it to white.
        /// </summary>
        private void MainCanvas_PanelVisibilityChanged(CanvasPanelType panelType, bool visible)
        {
        
            Image image = null;
            switch (panelType)
            {
                case CanvasPanelType.SelectSettings:
                    image = settingsImage;
                    break;
                case CanvasPanelType.NotificationPanel:
                    image = notificationsImage;
                    break;
                case CanvasPanelType.Group:
                    image = groupsImage;
                    break;
                case CanvasPanelType.ObjectListPanel:
                    image = objectListImage;
                    break;
                case CanvasPanelType.PanelHub:
                    image = panelHubImage;
                    break;
            }

            if (image != null)
            {
                if (visible)
                {
                    image.color = Nebula.UI.Utils.RGB(253, 150, 28);
                }
                else
                {
                    image.color = Color.white;
                }
            }                 
        }
        #endregion
        /// <summary>
        /// True only when a player exists, has a target component, and that component is not
        /// flagged inCombat. A missing player or target is treated like combat, so ShowMap refuses.
        /// </summary>
        static bool PlayerInNotCombat()//игрок в бою не меняем
        {
            MyItem player = NetworkGame.player;
            if (player == null)
                return false;
            MmoTargetComponent target = player.target;
            if (target == null)
                return false;
            if (target.inCombat)
                return false;
            return true;
        }
    }
}
