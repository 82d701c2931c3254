/*
 * Supplies the portrait-layout UI prefab locations to the CanvasUIManager base class. Setup
 * registers a resource path for each CanvasPanelType through AddPath, then hands nine more
 * prefabs, identified by string keys, to PreloadMisc. The uiPrefabs and panelHubPrefabs overrides
 * expose the same kind of mapping as arrays, built on first read and cached in two fields. Neither
 * getter reads anything Setup writes, so both arrays work whether or not Setup has run. The panel
 * hub array maps each hub view type to its own prefab path.
 */
using UnityEngine;
using Nebula.UI;
using Nebula.UI.Base;

namespace Nebula.UI
{
    /// <summary>
    /// Adds no state beyond the two cached arrays. The canvas and the registrations made through
    /// AddPath and PreloadMisc are held by the base class.
    /// </summary>
    public class PortraitCanvasUIManager : CanvasUIManager
    {
        /// <summary>
        /// Stays null until uiPrefabs is first read. Nothing in this class sets it back to null, so
        /// the array is built at most once per manager instance.
        /// </summary>
        UIPrefabPath[] mUIPrefabs;
        /// <summary>
        /// Backing cache for panelHubPrefabs. It follows the same rule as mUIPrefabs: null means
        /// not built yet, and once built it is kept for the life of the instance.
        /// </summary>
        PanelHubPrefabPath[] mPanelHubPrefabs;

        #region ctor

        /// <summary>
        /// The canvas goes straight to the base constructor and no paths are registered here. A
        /// freshly constructed manager therefore has no portrait panel paths until Setup is called.
        /// </summary>
        public PortraitCanvasUIManager (IUICanvas canvas) : base (canvas)
        {
        }

        #endregion

        #region IUIManager

        /// <summary>
        /// Each CanvasPanelType appears exactly once in this list of 47 calls, so no registration
        /// here overwrites another. Adding a second call for a type already listed would depend on
        /// how AddPath treats a repeated key, which this class does not decide.
        /// </summary>
        public override void Setup ()
        {
            // Logged on every Setup call, so calling Setup more than once shows up as repeated
            // lines in the Unity console.
            UnityEngine.Debug.Log ("portrait canvas manager setup".Color ("red"));

            // This type is registered first here but sits near the end of the uiPrefabs array. The
            // two lists hold the same 47 panel types in different orders, so nothing should assume
            // matching positions between them.
            AddPath (CanvasPanelType.HelpSubSectionViewPortrait, "Prefabs/UI/Portrait/HelpSubSectionViewPortrait");
            AddPath (CanvasPanelType.PortraitContextMenuItems, "Prefabs/UI/Portrait/Context_Menu_ViewPortrait");
            AddPath (CanvasPanelType.PanelHub, "Prefabs/UI/Portrait/PanelHubPortrait");
            AddPath (CanvasPanelType.PortraitHudActionsView, "Prefabs/UI/Portrait/HudActionsView");
            AddPath (CanvasPanelType.PortraitDetailView, "Prefabs/UI/Portrait/DetailViewPortrait");
            AddPath (CanvasPanelType.PortraitMailMessageDetailView, "Prefabs/UI/Portrait/MailMessageDetailViewPortrait");
            AddPath (CanvasPanelType.UniversalInventoryView, "Prefabs/UI/Portrait/UniversalInventoryViewPortrait");
            AddPath (CanvasPanelType.UniversalItemDetailView, "Prefabs/UI/Portrait/UniversalItemDetailViewPortrait");
            AddPath (CanvasPanelType.InventorySourceView, "Prefabs/UI/Portrait/Inventory_Source_ViewPortrait");
            AddPath (CanvasPanelType.SellView, "Prefabs/UI/Portrait/SellViewPortrait");
            AddPath (CanvasPanelType.SplitterView, "Prefabs/UI/Portrait/SplitterViewPortrait");
            AddPath (CanvasPanelType.MessageBox, "Prefabs/UI/Portrait/Message_Box_ViewPortrait");
            AddPath (CanvasPanelType.SelectCharacterView, "Prefabs/UI/Portrait/Select_Character_ViewPortrait");
            AddPath (CanvasPanelType.SelectRaceView, "Prefabs/UI/Portrait/Select_Race_ViewPortrait");
            AddPath (CanvasPanelType.SelectWorkshopView, "Prefabs/UI/Portrait/Select_Workshop_ViewPortrait");
            AddPath (CanvasPanelType.LoginView, "Prefabs/UI/Portrait/LoginViewPortrait");
            AddPath (CanvasPanelType.BuffsView, "Prefabs/UI/Portrait/Buffs_ViewPortrait");
            AddPath (CanvasPanelType.SchemeCraftView, "Prefabs/UI/Portrait/CraftViewPortrait");
            // ActionProgressView points directly under Prefabs/UI rather than the Portrait folder.
            // WaitView does the same further down, so moving the Portrait folder alone leaves
            // these two entries unaffected.
            AddPath (CanvasPanelType.ActionProgressView, "Prefabs/UI/Action_Progress_View");
            AddPath (CanvasPanelType.ShipDestroyView, "Prefabs/UI/Portrait/ShipDestroyViewPortrait");
            AddPath (CanvasPanelType.PieMenu, "Prefabs/UI/Portrait/PieMenuPortrait");
            AddPath (CanvasPanelType.UserSettings, "Prefabs/UI/Portrait/UserSettingsPortrait");
            AddPath (CanvasPanelType.FiltersView, "Prefabs/UI/Portrait/FiltersViewPortrait");
            AddPath (CanvasPanelType.SelectSettings, "Prefabs/UI/Portrait/SelectSettingsViewPortrait");
            AddPath (CanvasPanelType.EditPriceView, "Prefabs/UI/Portrait/EditPriceViewPortrait");
            AddPath (CanvasPanelType.MapView, "Prefabs/UI/Portrait/MapViewPortrait");
            AddPath (CanvasPanelType.FeedbackView, "Prefabs/UI/Portrait/FeedbackViewPortrait");
            AddPath (CanvasPanelType.WaitView, "Prefabs/UI/WaitView");
            AddPath (CanvasPanelType.InputCharacterName, "Prefabs/UI/Portrait/InputCharacterNamePortrait");
            AddPath (CanvasPanelType.PlanetView, "Prefabs/UI/Portrait/PlanetViewPortrait");
            AddPath (CanvasPanelType.PassiveBonusesView, "Prefabs/UI/Portrait/PassiveBonusesViewPortrait");
            AddPath (CanvasPanelType.MiningStationView, "Prefabs/UI/Portrait/MiningStationViewPortrait");
            AddPath (CanvasPanelType.RegisterView, "Prefabs/UI/Portrait/RegisterViewPortrait");
            AddPath (CanvasPanelType.RestoreAccauntView, "Prefabs/UI/Portrait/RestoreAccauntViewPortrait");
            AddPath (CanvasPanelType.PvpStore, "Prefabs/UI/Portrait/PvpStorePortrait");
            AddPath (CanvasPanelType.ControlHUDView, "Prefabs/UI/Portrait/Control_HUD_ViewPortrait");
            AddPath (CanvasPanelType.TargetObjectView, "Prefabs/UI/Portrait/Target_Info_ViewPortrait");
            AddPath (CanvasPanelType.ChatView, "Prefabs/UI/Portrait/Chat_ViewPortrait");
            AddPath (CanvasPanelType.NotificationPanel, "Prefabs/UI/Portrait/NotificationPanelPortrait");
            AddPath (CanvasPanelType.PlayerInfo, "Prefabs/UI/Portrait/PlayerInfoPortrait");
            AddPath (CanvasPanelType.Group, "Prefabs/UI/Portrait/GroupViewPortrait");
            AddPath (CanvasPanelType.ObjectListPanel, "Prefabs/UI/Portrait/ObjectListViewPortrait");
            AddPath (CanvasPanelType.FirstRun, "Prefabs/UI/Portrait/FirstRunPortrait");
            AddPath (CanvasPanelType.Help, "Prefabs/UI/Portrait/HelpViewPortrait");
            AddPath (CanvasPanelType.TipView, "Prefabs/UI/Portrait/TipViewPortrait");
            AddPath (CanvasPanelType.CharacterSelection, "Prefabs/UI/Portrait/CharacterSelectionPortrait");
            AddPath (CanvasPanelType.InapView, "Prefabs/UI/Portrait/UI/InapViewPortrait");
            
            // Runs only after every AddPath call above has been made, so all panel registrations
            // are already in place before the miscellaneous prefabs are handed over.
            PreloadMiscPrefabs ();
        }

        /// <summary>
        /// Identifies its prefabs by string key rather than by CanvasPanelType, so none of them
        /// appears in the uiPrefabs mapping. A misspelt key compiles without error and only shows
        /// up where that key is looked up.
        /// </summary>
        void PreloadMiscPrefabs ()
        {
            // LogView and HudActions are the only keys here whose prefabs come from the Portrait
            // folder. The other seven use prefabs directly under Prefabs/UI.
            PreloadMisc ("LogView", "Prefabs/UI/Portrait/LogViewPortrait");
            PreloadMisc ("HudActions", "Prefabs/UI/Portrait/HudActionsPortrait");
            // TargetView and TargetView2 are separate keys pointing at separate prefabs, so both
            // are passed on and neither replaces the other.
            PreloadMisc ("TargetView", "Prefabs/UI/Target_View");
            PreloadMisc ("TargetView2", "Prefabs/UI/Target_View2");
            PreloadMisc ("TargetViewLabel", "Prefabs/UI/Target_View_Label");
            PreloadMisc ("PlayerAgro", "Prefabs/UI/PlayerAgro");
            // The key here is LoadingScene, but the prefab path ends in LoadLevelScene. Code that
            // looks this prefab up has to use the key string, not the prefab's file name.
            PreloadMisc ("LoadingScene", "Prefabs/UI/LoadLevelScene");
            PreloadMisc ("Screen_Object_View", "Prefabs/UI/Screen_Object_View");
            PreloadMisc ("LocalScreen_Object_View", "Prefabs/UI/LocalScreen_Object_View");
         }

        /// <summary>
        /// Built lazily on the first read and cached in mUIPrefabs, so every later read returns the
        /// same array instance. Changing an element therefore changes what all callers see.
        /// </summary>
        public override UIPrefabPath[] uiPrefabs {
            // The null test is the only guard, so the array literal below is evaluated once per
            // instance and every later read goes straight to the return.
            get {
                if (mUIPrefabs == null) {
                    // Holds the same 47 panel types that Setup registers, each exactly once.
                    // Element order is the order callers iterate: for example, index 0 is
                    // PortraitContextMenuItems and index 1 is PanelHub, whereas Setup registers
                    // HelpSubSectionViewPortrait first.
                    mUIPrefabs = new UIPrefabPath[] {
                        new UIPrefabPath () { panelType = CanvasPanelType.PortraitContextMenuItems, path = "Prefabs/UI/Portrait/Context_Menu_ViewPortrait"},
                        new UIPrefabPath () { panelType = CanvasPanelType.PanelHub, path = "Prefabs/UI/Portrait/PanelHubPortrait" },
                        new UIPrefabPath () { panelType = CanvasPanelType.PortraitHudActionsView, path = "Prefabs/UI/Portrait/HudActionsView" },
                        new UIPrefabPath () { panelType = CanvasPanelType.PortraitDetailView, path = "Prefabs/UI/Portrait/DetailViewPortrait" },
                        new UIPrefabPath () { panelType = CanvasPanelType.PortraitMailMessageDetailView, path = "Prefabs/UI/Portrait/MailMessageDetailViewPortrait" },
                        new UIPrefabPath () { panelType = CanvasPanelType.UniversalInventoryView, path = "Prefabs/UI/Portrait/UniversalInventoryViewPortrait" },
                        new UIPrefabPath () { panelType = CanvasPanelType.UniversalItemDetailView, path = "Prefabs/UI/Portrait/UniversalItemDetailViewPortrait" }, 
                        new UIPrefabPath () { panelType = CanvasPanelType.InventorySourceView, path = "Prefabs/UI/Portrait/Inventory_Source_ViewPortrait"},
                        new UIPrefabPath () { panelType = CanvasPanelType.SellView, path = "Prefabs/UI/Portrait/SellViewPortrait" },
                        new UIPrefabPath () { panelType = CanvasPanelType.SplitterView, path = "Prefabs/UI/Portrait/SplitterViewPortrait" },
                        new UIPrefabPath () { panelType = CanvasPanelType.MessageBox, path = "Prefabs/UI/Portrait/Message_Box_ViewPortrait"},
                        new UIPrefabPath () { panelType = CanvasPanelType.SelectCharacterView, path =  "Prefabs/UI/Portrait/Select_Character_ViewPortrait"},
                        new UIPrefabPath () { panelType = CanvasPanelType.SelectRaceView, path = "Prefabs/UI/Portrait/Select_Race_ViewPortrait"},
                        new UIPrefabPath () { panelType = CanvasPanelType.SelectWorkshopView, path = "Prefabs/UI/Portrait/Select_Workshop_ViewPortrait"},
                        new UIPrefabPath () { panelType = CanvasPanelType.LoginView, path = "Prefabs/UI/Portrait/LoginViewPortrait"},
                        new UIPrefabPath () { panelType = CanvasPanelType.BuffsView, path = "Prefabs/UI/Portrait/Buffs_ViewPortrait" },
                        new UIPrefabPath () { panelType = CanvasPanelType.SchemeCraftView, path = "Prefabs/UI/Portrait/CraftViewPortrait"},
                        new UIPrefabPath () { panelType = CanvasPanelType.ActionProgressView, path = "Prefabs/UI/Action_Progress_View" },
                        new UIPrefabPath () { panelType = CanvasPanelType.ShipDestroyView, path = "Prefabs/UI/Portrait/ShipDestroyViewPortrait" },
                        new UIPrefabPath () { panelType = CanvasPanelType.PieMenu, path = "Prefabs/UI/Portrait/PieMenuPortrait" },
                        new UIPrefabPath () { panelType = CanvasPanelType.UserSettings, path = "Prefabs/UI/Portrait/UserSettingsPortrait" },
                        new UIPrefabPath () { panelType = CanvasPanelType.FiltersView, path = "Prefabs/UI/Portrait/FiltersViewPortrait" },
                        new UIPrefabPath () { panelType = CanvasPanelType.SelectSettings, path = "Prefabs/UI/Portrait/SelectSettingsViewPortrait"},
                        new UIPrefabPath () { panelType = CanvasPanelType.EditPriceView, path = "Prefabs/UI/Portrait/EditPriceViewPortrait"},
                        new UIPrefabPath () { panelType = CanvasPanelType.MapView, path = "Prefabs/UI/Portrait/MapViewPortrait"},
                        new UIPrefabPath () { panelType = CanvasPanelType.FeedbackView, path = "Prefabs/UI/Portrait/FeedbackViewPortrait"},
                        new UIPrefabPath () { panelType = CanvasPanelType.WaitView, path = "Prefabs/UI/WaitView"},
                        new UIPrefabPath () { panelType = CanvasPanelType.InputCharacterName, path = "Prefabs/UI/Portrait/InputCharacterNamePortrait" },
                        new UIPrefabPath () { panelType = CanvasPanelType.PlanetView, path = "Prefabs/UI/Portrait/PlanetViewPortrait" },
                        new UIPrefabPath () { panelType = CanvasPanelType.PassiveBonusesView, path = "Prefabs/UI/Portrait/PassiveBonusesViewPortrait" },
                        new UIPrefabPath () { panelType = CanvasPanelType.MiningStationView, path = "Prefabs/UI/Portrait/MiningStationViewPortrait" },
                        new UIPrefabPath () { panelType = CanvasPanelType.RegisterView, path = "Prefabs/UI/Portrait/RegisterViewPortrait" },
                        new UIPrefabPath () { panelType = CanvasPanelType.RestoreAccauntView, path = "Prefabs/UI/Portrait/RestoreAccauntViewPortrait" },
                        new UIPrefabPath () { panelType = CanvasPanelType.ControlHUDView, path = "Prefabs/UI/Portrait/Control_HUD_ViewPortrait"},
                        new UIPrefabPath () { panelType = CanvasPanelType.TargetObjectView, path = "Prefabs/UI/Portrait/Target_Info_ViewPortrait"},
                        new UIPrefabPath () { panelType = CanvasPanelType.ChatView, path = "Prefabs/UI/Portrait/Chat_ViewPortrait"},
                        new UIPrefabPath () { panelType = CanvasPanelType.NotificationPanel, path = "Prefabs/UI/Portrait/NotificationPanelPortrait"},
                        new UIPrefabPath () { panelType = CanvasPanelType.PlayerInfo, path = "Prefabs/UI/Portrait/PlayerInfoPortrait"},
                        new UIPrefabPath () { panelType = CanvasPanelType.Group, path = "Prefabs/UI/Portrait/GroupViewPortrait"},
                        new UIPrefabPath () { panelType = CanvasPanelType.ObjectListPanel, path = "Prefabs/UI/Portrait/ObjectListViewPortrait"},
                        new UIPrefabPath () { panelType = CanvasPanelType.Help, path = "Prefabs/UI/Portrait/HelpViewPortrait" },
                        new UIPrefabPath () { panelType = CanvasPanelType.PvpStore, path = "Prefabs/UI/Portrait/PvpStorePortrait" },
                        new UIPrefabPath () { panelType = CanvasPanelType.HelpSubSectionViewPortrait, path = "Prefabs/UI/Portrait/HelpSubSectionViewPortrait" },

                        new UIPrefabPath () { panelType = CanvasPanelType.FirstRun, path = "Prefabs/UI/Portrait/FirstRunPortrait" },
                        new UIPrefabPath () { panelType = CanvasPanelType.TipView, path = "Prefabs/UI/Portrait/TipViewPortrait" },
                        new UIPrefabPath () { panelType = CanvasPanelType.CharacterSelection, path = "Prefabs/UI/Portrait/CharacterSelectionPortrait" },

                        new UIPrefabPath () { panelType = CanvasPanelType.InapView, path = "Prefabs/UI/Portrait/InapViewPortrait" }
                    };
                }
                return mUIPrefabs;
            }
        }

        /// <summary>
        /// Builds the hub view-to-prefab mapping in the same lazy, cached way as uiPrefabs, with
        /// eight entries created on first read. Later reads return the stored array without
        /// rebuilding it.
        /// </summary>
        public override PanelHubPrefabPath[] panelHubPrefabs {
            get {
                if (mPanelHubPrefabs == null) {
                    // The first entry sets only path, the inventory_portrait prefab, so its
                    // viewType keeps whatever value PanelHubPrefabPath has when that field is not
                    // assigned. The other seven entries each name their ViewType explicitly, one
                    // per path.
                    mPanelHubPrefabs = new PanelHubPrefabPath[] {
                        new PanelHubPrefabPath (){  path = "Prefabs/UI/Portrait/Hub/inventory_portrait" },
                        new PanelHubPrefabPath () {  viewType = PanelHubBase.ViewType.Auction, path = "Prefabs/UI/Portrait/Hub/auction_portrait"},
                        new PanelHubPrefabPath () {  viewType = PanelHubBase.ViewType.Mailbox, path = "Prefabs/UI/Portrait/Hub/mail_portrait"},
                        new PanelHubPrefabPath () {  viewType = PanelHubBase.ViewType.ShipStats, path = "Prefabs/UI/Portrait/Hub/ship_portrait"},
                        new PanelHubPrefabPath () {  viewType = PanelHubBase.ViewType.SkillLine, path = "Prefabs/UI/Portrait/Hub/skills_portrait"},
                        new PanelHubPrefabPath () {  viewType = PanelHubBase.ViewType.Coalition, path = "Prefabs/UI/Portrait/Hub/coalition_portrait"},
                        new PanelHubPrefabPath () {  viewType = PanelHubBase.ViewType.Friends, path = "Prefabs/UI/Portrait/Hub/friends_portrait"},
                        new PanelHubPrefabPath () {  viewType = PanelHubBase.ViewType.RaceStats, path = "Prefabs/UI/Portrait/Hub/race_portrait"},
                    };
                }
                
                // As with uiPrefabs, every read returns the same array instance. Editing an
                // element through one caller therefore changes it for every other caller of this
                // manager.
                return mPanelHubPrefabs;
            }
        }
        
        #endregion
    }
}
