/*
 * Hosts one sub-view at a time under the background transform and switches between views with a
 * row of toggles. A derived class fills the view-type-to-path map in InitViews, which OnEnable
 * rebuilds before it wires each toggle to its handler and turns the inventory toggle on. A handler
 * that is switched on records its toggle in mToggleType, so a repeat "on" callback does nothing.
 * It then calls Show, which destroys the previous view and instantiates the prefab looked up for
 * the mapped path, and it tints its label orange; switching the toggle off turns the label white
 * again. When the game is not in the workshop state, Start removes five of the nine toggles.
 */
using UnityEngine;
using UnityEngine.UI;
using Nebula.Mmo.Games;
using Nebula.Mmo;
using Game.Space;
using Text = UnityEngine.UI.Text;

namespace Nebula.UI.Base
{
    public abstract class PanelHubBase : BaseView, IModalView
    {
        /// <summary>
        /// Station means the player is inside the workshop; any other network strategy counts as
        /// Space.
        /// </summary>
        public enum SetupType
        {
            Station, Space
        }

        public Transform background;
        public Toggle inventoryToggle;
        public Toggle stationToggle;
        public Toggle auctionToggle;
        public Toggle mailToggle;
        public Toggle shipToggle;
        public Toggle skillsToggle;
        public Toggle coalitionToggle;
        public Toggle friendsToggle;
        public Toggle raceElectionToggle;

        /// <summary>
        /// Evaluated on every read rather than cached, so each handler sees the game state at the
        /// moment it runs.
        /// </summary>
        private SetupType setupType { get { return NetworkGame.Instance().CurrentStrategy == GameState.NebulaGameWorkshopEntered ? SetupType.Station : SetupType.Space; } }


        /// <summary>
        /// Path for each view type, passed to the hub prefab lookup in Show. Only AddView fills it,
        /// and Show indexes it directly, so a view type with no entry throws KeyNotFoundException.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<ViewType, string> mViews = new System.Collections.Generic.Dictionary<ViewType, string>();
        /// <summary>
        /// The one instantiated sub-view now parented under background; Show replaces it.
        /// </summary>
        private GameObject currentView;

        private ViewType currentType = ViewType.None;
        /// <summary>
        /// Last toggle that built a view. It starts at None, so the first toggle switched on always
        /// builds its view. Inventory and Station are tracked apart here even though both show
        /// ViewType.Inventory.
        /// </summary>
        private ToggleType mToggleType = ToggleType.None;
        /// <summary>
        /// Re-entry guard. Show sets it while building and clears it afterwards, so a nested Show
        /// call during that time is ignored.
        /// </summary>
        private bool mShowing;

        public enum ViewType
        {
            Inventory,
            Auction,
            Mailbox,
            ShipStats,
            SkillLine,
            Coalition,
            Friends,
            RaceStats,
            None,
        }

        /// <summary>
        /// One value per toggle, unlike ViewType: Inventory and Station both map to the inventory
        /// view, with different inventory types.
        /// </summary>
        public enum ToggleType
        {
            Inventory, Station, Auction, Mail, Ship, Skills, Coalition, Friends, Race, None
        }


        /// <summary>
        /// Setting isOn raises the toggle's value-changed event only when the value actually
        /// changes, which runs OnShipToggle; if the toggle is already on, nothing happens.
        /// </summary>
        public void OpenShip()
        {
            shipToggle.isOn = true;
        }

        public void OpenStation()
        {
            stationToggle.isOn = true;
        }

        /// <summary>
        /// Derived classes register every view they support here through AddView.
        /// </summary>
        protected abstract void InitViews();

        /// <summary>
        /// Dictionary.Add throws on a duplicate key, so the map must be empty before InitViews
        /// runs.
        /// </summary>
        protected void AddView(ViewType viewType, string path)
        {
            mViews.Add(viewType, path);
        }

        protected void ClearViews()
        {
            mViews.Clear();
        }

        /// <summary>
        /// ClearViews runs before InitViews so that enabling the panel again does not re-add
        /// existing keys and throw.
        /// </summary>
        public virtual void OnEnable()
        {
            ClearViews();
            InitViews();
            auctionToggle.SetSingleListener(OnAuctionToggle);
            stationToggle.SetSingleListener(OnStationToggle);
            inventoryToggle.SetSingleListener(OnInventoryToggle);
            shipToggle.SetSingleListener(OnShipToggle);
            mailToggle.SetSingleListener(OnMailToggle);
            skillsToggle.SetSingleListener(OnSkillsToggle);
            coalitionToggle.SetSingleListener(OnCoalitionToggle);
            friendsToggle.SetSingleListener(OnFriendsToggle);
            raceElectionToggle.SetSingleListener(OnRaceElectionToggle);

            inventoryToggle.Select();
            bool inventoryWasOn = inventoryToggle.isOn;
            inventoryToggle.isOn = true;
            // Shows the inventory view directly when the toggle was already on, because setting
            // it then fires no callback; otherwise the toggle's callback has built the view.
            if (inventoryWasOn)
            {
                Show(ViewType.Inventory);
            }
        }

        /// <summary>
        /// Start runs once, after the first OnEnable. In space, only the inventory, ship, skills
        /// and friends toggles are left.
        /// </summary>
        public virtual void Start()
        {
            if (setupType == SetupType.Space)
            {
                Destroy(this.stationToggle.gameObject);
                Destroy(this.auctionToggle.gameObject);
                Destroy(this.mailToggle.gameObject);
                Destroy(this.coalitionToggle.gameObject);
                Destroy(this.raceElectionToggle.gameObject);
            }
        }

        /// <summary>
        /// Destroys the current view and then instantiates the prefab for the mapped path. If a
        /// Show is already in progress, it returns without changes and currentView still holds the
        /// old view.
        /// </summary>
        private void Show(ViewType viewType)
        {
            if (!mShowing)
            {
                mShowing = true;
                Debug.Log(string.Format("start showing panel {0}", viewType.ToString()).Color("orange"));

                if (currentView != null)
                {
                    Debug.Log(string.Format("destroy old panel").Color("orange"));
                    // Destroy takes effect at the end of the frame, so the field is cleared now to
                    // stop it pointing at the dying object.
                    Destroy(currentView);
                    currentView = null;
                }

                Debug.Log(string.Format("creating prefab: {0}", viewType.ToString()).Color("orange"));
                var viewGameObject = Singleton<NRes>.Get.ui.GetHubPrefab(viewType, mViews[viewType]);

                Debug.Log(string.Format("creating view: {0}", viewType.ToString()).Color("orange"));
                currentView = Instantiate(viewGameObject);
                // Passing false keeps the prefab's local layout relative to background instead of
                // preserving its world position.
                currentView.transform.SetParent(background, false);

                Debug.Log(string.Format("creating view: {0} ending", viewType.ToString()).Color("orange"));

                mShowing = false;
            }
        }

        /// <summary>
        /// objData is ignored. The wait view is removed 0.5 seconds later; Invoke finds
        /// DestroyWaitView by its name string, so renaming that method silently breaks this call.
        /// </summary>
        public override void Setup(object objData)
        {
            Invoke("DestroyWaitView", 0.5f);
        }

        private void DestroyWaitView()
        {
            WaitView.Destroy();
        }

        private void MakeOrangeToggleText(Toggle toggle)
        {
            var text = toggle.GetComponentInChildren<Text>();
            if (text)
            {
                // Active-label colour; MakeWhiteToggleText restores the inactive one.
                text.color = Utils.RGB(255, 150, 0);
            }
        }

        private void MakeWhiteToggleText(Toggle toggle)
        {
            var text = toggle.GetComponentInChildren<Text>();
            if (text)
            {
                text.color = Color.white;
            }
        }

        /// <summary>
        /// Example: with Mail active, switching Inventory on finds mToggleType is Mail. It sets
        /// Inventory, rebuilds the view as a cargo inventory, fires the tip event when docked, and
        /// turns this label orange.
        /// </summary>
        public void OnInventoryToggle(bool ison)
        {
            if (ison)
            {
                if (mToggleType != ToggleType.Inventory)
                {
                    mToggleType = ToggleType.Inventory;
                    Show(ViewType.Inventory);
                    // Relies on the prefab mapped to ViewType.Inventory carrying
                    // InventoryViewBase. The type is set before UpdateInventory, so the refresh
                    // reads the cargo inventory.
                    currentView.GetComponent<InventoryViewBase>().SetInventoryType(Common.InventoryType.Cargo);
                    currentView.GetComponent<InventoryViewBase>().UpdateInventory();

                    // This tip event fires only inside the workshop, not in space.
                    if (setupType == SetupType.Station)
                    {
                        TipsManager.FireEvent("cargo_opened");
                    }
                    MakeOrangeToggleText(inventoryToggle);
                }
            }
            else
            {
                MakeWhiteToggleText(inventoryToggle);
            }
        }

        /// <summary>
        /// Reuses the inventory view with the Mobile inventory type. Show always re-instantiates,
        /// so switching between the Inventory and Station toggles builds a fresh view each time.
        /// </summary>
        public void OnStationToggle(bool ison)
        {
            if (ison)
            {
                if (mToggleType != ToggleType.Station)
                {
                    mToggleType = ToggleType.Station;
                    Show(ViewType.Inventory);
                    currentView.GetComponent<InventoryViewBase>().SetInventoryType(Common.InventoryType.Mobile);
                    currentView.GetComponent<InventoryViewBase>().UpdateInventory();

                    if (setupType == SetupType.Station)
                    {
                        TipsManager.FireEvent("angar_opened");
                    }
                    MakeOrangeToggleText(stationToggle);
                }
            }
            else
            {
                MakeWhiteToggleText(stationToggle);
            }
        }

        public void OnAuctionToggle(bool ison)
        {
            if (ison)
            {
                if (mToggleType != ToggleType.Auction)
                {
                    mToggleType = ToggleType.Auction;
                    Show(ViewType.Auction);
                    TipsManager.FireEvent("auction_opened");

                    MakeOrangeToggleText(auctionToggle);
                }
            }
            else
            {
                MakeWhiteToggleText(auctionToggle);
            }
        }

        public void OnMailToggle(bool ison)
        {
            if (ison)
            {
                if (mToggleType != ToggleType.Mail)
                {
                    mToggleType = ToggleType.Mail;
                    Show(ViewType.Mailbox);
                    TipsManager.FireEvent("mail_opened");

                    MakeOrangeToggleText(mailToggle);
                }
            }
            else
            {
                MakeWhiteToggleText(mailToggle);
            }
        }

        public void OnShipToggle(bool ison)
        {
            if (ison)
            {
                if (mToggleType != ToggleType.Ship)
                {
                    mToggleType = ToggleType.Ship;
                    // Shows the ship view before tinting the label; the tip event here is also
                    // limited to the workshop.
                    Show(ViewType.ShipStats);
                    MakeOrangeToggleText(shipToggle);

                    if (setupType == SetupType.Station)
                    {
                        TipsManager.FireEvent("info_opened");
                    }
                }
            }
            else
            {
                MakeWhiteToggleText(shipToggle);
            }
        }

        public void OnSkillsToggle(bool ison)
        {
            if (ison)
            {
                if (mToggleType != ToggleType.Skills)
                {
                    mToggleType = ToggleType.Skills;

                    // The skills view is built in the wait view's callback, so it appears later
                    // while the label turns orange now. Because mToggleType is already Skills,
                    // switching the toggle on again before the callback runs does not queue a
                    // second build.
                    WaitView.Create(() =>
                    {
                        Show(ViewType.SkillLine);
                        TipsManager.FireEvent("skills_opened");
                    }, 0.7f, 10);

                    MakeOrangeToggleText(skillsToggle);
                }
            }
            else
            {
                MakeWhiteToggleText(skillsToggle);
            }
        }

        public void OnCoalitionToggle(bool ison)
        {
            if (ison)
            {
                if (mToggleType != ToggleType.Coalition)
                {
                    mToggleType = ToggleType.Coalition;
                    Show(ViewType.Coalition);
                    TipsManager.FireEvent("coalition_opened");

                    MakeOrangeToggleText(coalitionToggle);
                }
            }
            else
            {
                MakeWhiteToggleText(coalitionToggle);
            }
        }

        public void OnFriendsToggle(bool ison)
        {
            if (ison)
            {
                if (mToggleType != ToggleType.Friends)
                {
                    mToggleType = ToggleType.Friends;
                    Show(ViewType.Friends);
                    TipsManager.FireEvent("friends_opened");

                    MakeOrangeToggleText(friendsToggle);
                }
            }
            else
            {
                MakeWhiteToggleText(friendsToggle);
            }
        }

        public void OnRaceElectionToggle(bool ison)
        {
            if (ison)
            {
                if (mToggleType != ToggleType.Race)
                {
                    mToggleType = ToggleType.Race;
                    Show(ViewType.RaceStats);
                    TipsManager.FireEvent("voting_opened");

                    MakeOrangeToggleText(raceElectionToggle);
                }
            }
            else
            {
                MakeWhiteToggleText(raceElectionToggle);
            }
        }

        /// <summary>
        /// Closes the whole hub panel through the main canvas, not just the current sub-view.
        /// </summary>
        public void OnCloseButton()
        {
            Singleton<MainCanvas>.Get.Destroy(CanvasPanelType.PanelHub);
        }

        /// <summary>
        /// Only Escape is handled; every other key is ignored.
        /// </summary>
        public void OnCommand(Keyboard.KeyboardCommand command)
        {
            if (command.code == KeyCode.Escape)
            {
                OnCloseButton();
            }
        }
    }
}
