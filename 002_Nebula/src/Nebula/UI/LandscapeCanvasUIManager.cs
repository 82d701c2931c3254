/*
 * Maps each canvas panel type to the prefab path it is loaded from, for the landscape canvas.
 * Setup registers these pairs one at a time through the base class's AddPath, then preloads a
 * smaller set of extra prefabs that are keyed by plain strings. The uiPrefabs and panelHubPrefabs
 * overrides give the same kind of mapping as arrays. Each array is built on first read and cached
 * in a private field. The Setup list and the uiPrefabs array hold the same 42 panel types with the
 * same paths, so a new panel has to be added to both to appear in each.
 */
using Nebula.UI.Base;
using System;
using UnityEngine;

namespace Nebula.UI
{
    public class LandscapeCanvasUIManager : CanvasUIManager
    {
        /// <summary>
        /// Cache behind uiPrefabs; stays null until the getter is first read.
        /// </summary>
        private UIPrefabPath[] mUIPrefabs;
        /// <summary>
        /// Cache behind panelHubPrefabs; stays null until the getter is first read.
        /// </summary>
        private PanelHubPrefabPath[] mPanelHubPrefabs;

        /// <summary>
        /// Only hands the canvas to the base class; no paths exist until Setup is called.
        /// </summary>
        public LandscapeCanvasUIManager(IUICanvas canvas) : base(canvas)
        {
        }

        /// <summary>
        /// Registers every panel path first and preloads the extra prefabs after that; each AddPath
        /// call pairs one CanvasPanelType value with one path.
        /// </summary>
        public override void Setup()
        {
            Debug.Log(SpaceExtensions.Color("portrait canvas manager setup", "red"));
            // add components paths
            AddPath(CanvasPanelType.PanelHub, "Prefabs/UI/PanelHub");
            AddPath(CanvasPanelType.LoginView, "Prefabs/UI/LoginView");
            // Path names do not always match the enum names: TargetObjectView loads
            // Target_Info_View, and SchemeCraftView (below) loads CraftView. Search by path, not
            // by type name, when tracing a prefab.
            AddPath(CanvasPanelType.SelectCharacterView, "Prefabs/UI/Select_Character_View");
            AddPath(CanvasPanelType.SelectRaceView, "Prefabs/UI/Select_Race_View");
            AddPath(CanvasPanelType.SelectWorkshopView, "Prefabs/UI/Select_Workshop_View");
            AddPath(CanvasPanelType.ControlHUDView, "Prefabs/UI/Control_HUD_View");
            AddPath(CanvasPanelType.TargetObjectView, "Prefabs/UI/Target_Info_View");
            AddPath(CanvasPanelType.ChatView, "Prefabs/UI/Chat_View");
            AddPath(CanvasPanelType.InventorySourceView, "Prefabs/UI/Inventory_Source_View");
            AddPath(CanvasPanelType.BuffsView, "Prefabs/UI/Buffs_View");
            AddPath(CanvasPanelType.ActionProgressView, "Prefabs/UI/Action_Progress_View");
            AddPath(CanvasPanelType.SchemeCraftView, "Prefabs/UI/CraftView");
            AddPath(CanvasPanelType.MessageBox, "Prefabs/UI/Message_Box_View");
            AddPath(CanvasPanelType.Group, "Prefabs/UI/GroupView");
            AddPath(CanvasPanelType.ShipDestroyView, "Prefabs/UI/ShipDestroyView");
            AddPath(CanvasPanelType.ObjectListPanel, "Prefabs/UI/ObjectListView");
            AddPath(CanvasPanelType.NotificationPanel, "Prefabs/UI/NotificationPanel");
            AddPath(CanvasPanelType.SellView, "Prefabs/UI/SellView");
            AddPath(CanvasPanelType.FiltersView, "Prefabs/UI/FiltersView");
            AddPath(CanvasPanelType.EditPriceView, "Prefabs/UI/EditPriceView");
            AddPath(CanvasPanelType.UniversalInventoryView, "Prefabs/UI/UniversalInventoryView");
            AddPath(CanvasPanelType.UniversalItemDetailView, "Prefabs/UI/UniversalItemDetailView");
            AddPath(CanvasPanelType.UserSettings, "Prefabs/UI/UserSettings");
            AddPath(CanvasPanelType.PieMenu, "Prefabs/UI/PieMenu");
            AddPath(CanvasPanelType.SelectSettings, "Prefabs/UI/SelectSettingsView");
            AddPath(CanvasPanelType.PlayerInfo, "Prefabs/UI/PlayerInfo");
            AddPath(CanvasPanelType.MapView, "Prefabs/UI/MapView");
            AddPath(CanvasPanelType.FeedbackView, "Prefabs/UI/FeedbackView");
            AddPath(CanvasPanelType.WaitView, "Prefabs/UI/WaitView");
            AddPath(CanvasPanelType.InputCharacterName, "Prefabs/UI/InputCharacterName");
            AddPath(CanvasPanelType.PlanetView, "Prefabs/UI/PlanetView");
            // add MiningStationView
            AddPath(CanvasPanelType.MiningStationView, "Prefabs/UI/MiningStationView");
            AddPath(CanvasPanelType.PassiveBonusesView, "Prefabs/UI/PassiveBonusesView");
            AddPath(CanvasPanelType.RegisterView, "Prefabs/UI/RegisterView");
            AddPath(CanvasPanelType.RestoreAccauntView, "Prefabs/UI/RestoreAccauntView");
            AddPath(CanvasPanelType.SplitterView, "Prefabs/UI/SplitterView");
            AddPath(CanvasPanelType.PvpStore, "Prefabs/UI/PvpStore");
            // Help is registered after PvpStore here, while the uiPrefabs array lists Help first;
            // both give the same path.
            AddPath(CanvasPanelType.Help, "Prefabs/UI/HelpView");
            AddPath(CanvasPanelType.FirstRun, "Prefabs/UI/FirstRun");
            AddPath(CanvasPanelType.TipView, "Prefabs/UI/TipView");
            AddPath(CanvasPanelType.CharacterSelection, "Prefabs/UI/CharacterSelection");
            AddPath(CanvasPanelType.InapView, "Prefabs/UI/InapView");
            // Runs last, so all panel paths are already registered when the extra prefabs are
            // loaded.
            PreloadMiscPrefabs();
        }

        /// <summary>
        /// Loads prefabs that have no CanvasPanelType value, keyed by string instead; nine entries.
        /// The key and the file name can differ, e.g. key "LoadingScene" loads
        /// "Prefabs/UI/LoadLevelScene".
        /// </summary>
        private void PreloadMiscPrefabs()
        {
            PreloadMisc("TargetView", "Prefabs/UI/Target_View");
            PreloadMisc("TargetView2", "Prefabs/UI/Target_View2");
            PreloadMisc("TargetViewLabel", "Prefabs/UI/Target_View_Label");
            PreloadMisc("PlayerAgro", "Prefabs/UI/PlayerAgro");
            PreloadMisc("LogView", "Prefabs/UI/LogView");
            PreloadMisc("HudActions", "Prefabs/UI/HudActions");
            PreloadMisc("LoadingScene", "Prefabs/UI/LoadLevelScene");
            PreloadMisc("Screen_Object_View", "Prefabs/UI/Screen_Object_View");
            PreloadMisc("LocalScreen_Object_View", "Prefabs/UI/LocalScreen_Object_View");
        }

        /// <summary>
        /// Array form of the panel-to-path table, holding the same 42 pairs that Setup passes to
        /// AddPath.
        /// </summary>
        public override UIPrefabPath[] uiPrefabs
        {
            get
            {
                // Built only on the first read. Every later read returns the same array instance,
                // so a caller that changes an element changes it for all later readers, and the
                // array is never rebuilt, even if Setup runs again.
                if(mUIPrefabs ==null)
                mUIPrefabs= new UIPrefabPath[]
                {
                    new UIPrefabPath() { panelType = CanvasPanelType.PanelHub, path = "Prefabs/UI/PanelHub" }, // PanelHub
                    new UIPrefabPath() { panelType = CanvasPanelType.LoginView, path = "Prefabs/UI/LoginView" }, // Login View
                    new UIPrefabPath() { panelType = CanvasPanelType.SelectCharacterView, path = "Prefabs/UI/Select_Character_View" }, // Select character view
                    new UIPrefabPath() { panelType = CanvasPanelType.SelectRaceView, path = "Prefabs/UI/Select_Race_View" }, // Select race view
                    new UIPrefabPath() { panelType = CanvasPanelType.SelectWorkshopView, path = "Prefabs/UI/Select_Workshop_View" }, // Select workshop view
                    new UIPrefabPath() { panelType = CanvasPanelType.ControlHUDView, path = "Prefabs/UI/Control_HUD_View" }, // HUD view
                    new UIPrefabPath() { panelType = CanvasPanelType.TargetObjectView, path = "Prefabs/UI/Target_Info_View" }, // Target info view
                    new UIPrefabPath() { panelType = CanvasPanelType.ChatView, path = "Prefabs/UI/Chat_View" }, // chat view
                    new UIPrefabPath() { panelType = CanvasPanelType.InventorySourceView, path = "Prefabs/UI/Inventory_Source_View" }, // inventory resource view
                    new UIPrefabPath() { panelType = CanvasPanelType.BuffsView, path = "Prefabs/UI/Buffs_View" }, // buffs view
                    new UIPrefabPath() { panelType = CanvasPanelType.ActionProgressView, path = "Prefabs/UI/Action_Progress_View" }, // Progress view
                    new UIPrefabPath() { panelType = CanvasPanelType.SchemeCraftView, path = "Prefabs/UI/CraftView" }, // Craft view
                    new UIPrefabPath() { panelType = CanvasPanelType.MessageBox, path = "Prefabs/UI/Message_Box_View" }, // Message box view
                    new UIPrefabPath() { panelType = CanvasPanelType.Group, path = "Prefabs/UI/GroupView" },
                    new UIPrefabPath() { panelType = CanvasPanelType.ShipDestroyView, path = "Prefabs/UI/ShipDestroyView" }, // ... ship destroy view
                    new UIPrefabPath() { panelType = CanvasPanelType.ObjectListPanel, path = "Prefabs/UI/ObjectListView" }, // ... object list panel
                    new UIPrefabPath() { panelType = CanvasPanelType.NotificationPanel, path = "Prefabs/UI/NotificationPanel" }, // ... notification panel
                    new UIPrefabPath() { panelType = CanvasPanelType.SellView, path = "Prefabs/UI/SellView" }, // ... sell panel
                    new UIPrefabPath() { panelType = CanvasPanelType.FiltersView, path = "Prefabs/UI/FiltersView" }, // ... filters panel
                    new UIPrefabPath() { panelType = CanvasPanelType.EditPriceView, path = "Prefabs/UI/EditPriceView" }, // ... edit price panel
                    new UIPrefabPath() { panelType = CanvasPanelType.UniversalInventoryView, path = "Prefabs/UI/UniversalInventoryView" },
                    new UIPrefabPath() { panelType = CanvasPanelType.UniversalItemDetailView, path = "Prefabs/UI/UniversalItemDetailView" },
                    new UIPrefabPath() { panelType = CanvasPanelType.UserSettings, path = "Prefabs/UI/UserSettings" },
                    new UIPrefabPath() { panelType = CanvasPanelType.PieMenu, path = "Prefabs/UI/PieMenu" },
                    new UIPrefabPath() { panelType = CanvasPanelType.SelectSettings, path = "Prefabs/UI/SelectSettingsView" },
                    new UIPrefabPath() { panelType = CanvasPanelType.PlayerInfo, path = "Prefabs/UI/PlayerInfo" },
                    new UIPrefabPath() { panelType = CanvasPanelType.MapView, path = "Prefabs/UI/MapView" },
                    new UIPrefabPath() { panelType = CanvasPanelType.FeedbackView, path = "Prefabs/UI/FeedbackView" },
                    new UIPrefabPath() { panelType = CanvasPanelType.WaitView, path = "Prefabs/UI/WaitView" },

                    new UIPrefabPath() { panelType = CanvasPanelType.InputCharacterName, path = "Prefabs/UI/InputCharacterName" },
                    new UIPrefabPath() { panelType = CanvasPanelType.PlanetView, path = "Prefabs/UI/PlanetView" },

                    // add MiningStationView
                    new UIPrefabPath() { panelType = CanvasPanelType.MiningStationView, path = "Prefabs/UI/MiningStationView" },
					
					new UIPrefabPath() { panelType = CanvasPanelType.PassiveBonusesView, path = "Prefabs/UI/PassiveBonusesView" },
					
					new UIPrefabPath() { panelType = CanvasPanelType.RegisterView, path = "Prefabs/UI/RegisterView" },
					new UIPrefabPath() { panelType = CanvasPanelType.RestoreAccauntView, path = "Prefabs/UI/RestoreAccauntView" },
					new UIPrefabPath() { panelType = CanvasPanelType.SplitterView, path = "Prefabs/UI/SplitterView" },
                    new UIPrefabPath() { panelType = CanvasPanelType.Help, path = "Prefabs/UI/HelpView" },
                    new UIPrefabPath() { panelType = CanvasPanelType.PvpStore, path = "Prefabs/UI/PvpStore" },
                    new UIPrefabPath() { panelType = CanvasPanelType.FirstRun, path = "Prefabs/UI/FirstRun" },
                    new UIPrefabPath() { panelType = CanvasPanelType.TipView, path = "Prefabs/UI/TipView" },
                    new UIPrefabPath() { panelType = CanvasPanelType.CharacterSelection, path = "Prefabs/UI/CharacterSelection" },
                    new UIPrefabPath() { panelType = CanvasPanelType.InapView, path = "Prefabs/UI/InapView" },
                };
                // Returns the cached array, whether it was just built or built on an earlier read.
                return mUIPrefabs;
            }
        }

        /// <summary>
        /// Table of the eight hub tab prefabs, all under Prefabs/UI/Hub.
        /// </summary>
        public override PanelHubPrefabPath[] panelHubPrefabs
        {
            get
            {
                // Built once and cached, like uiPrefabs. The inventory entry sets no viewType, so
                // it keeps that field's default value, unlike the other seven, which name their
                // ViewType explicitly.
                if (mPanelHubPrefabs == null)
                    mPanelHubPrefabs= new PanelHubPrefabPath[] 
                {
                    new PanelHubPrefabPath() { path = "Prefabs/UI/Hub/inventory" }, // item inventory
                    new PanelHubPrefabPath() { viewType = PanelHubBase.ViewType.Auction, path = "Prefabs/UI/Hub/auction" }, // market
                    new PanelHubPrefabPath() { viewType = PanelHubBase.ViewType.Mailbox, path = "Prefabs/UI/Hub/mail" }, // mail
                    new PanelHubPrefabPath() { viewType = PanelHubBase.ViewType.ShipStats, path = "Prefabs/UI/Hub/ship" }, // ship
                    new PanelHubPrefabPath() { viewType = PanelHubBase.ViewType.SkillLine, path = "Prefabs/UI/Hub/skills" }, // skills
                    new PanelHubPrefabPath() { viewType = PanelHubBase.ViewType.Coalition, path = "Prefabs/UI/Hub/coalition" }, // coalition
                    new PanelHubPrefabPath() { viewType = PanelHubBase.ViewType.Friends, path = "Prefabs/UI/Hub/friends" }, // friends
                    new PanelHubPrefabPath() { viewType = PanelHubBase.ViewType.RaceStats, path = "Prefabs/UI/Hub/race" } // race
                };
                // Returns the cached array on every read after the first.
                return mPanelHubPrefabs;
            }
        }
    }
}
