using System.Linq;
using Client.UIC.Implementation;
using Common;
using ExitGames.Client.Photon;
using Nebula.Example;
using Nebula.Mmo.Games;
using Nebula.Mmo.Games.Strategies.Events;
using Nebula.UI;
using Nebula.UI.Base;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Nebula.Tests
{
    /// <summary>The world's HUD, from the start into the world: player info, control HUD, action bar, hub, settings, log, tips, notifications and keys.</summary>
    public class HudTests : HostTest
    {
        private static T Panel<T>(CanvasPanelType type) where T : Component => MainCanvas.Get.GetView(type)?.GetComponentInChildren<T>();

        private static void ClickChild(CanvasPanelType type, string path) => Host.Click(MainCanvas.Get.GetView(type).transform.Find(path).gameObject);

        private static void Ship(params Hashtable[] components) => Servers.Game.Push(new EventData { Code = (byte)GameServerEventCode.ItemProperties, Parameters = new ParameterDictionary {
            { (byte)ParameterCode.PersistentEntityId, "ref-pilot" }, { (byte)ParameterCode.ItemType, (byte)ItemType.player }, { (byte)ParameterCode.Info, components } } });

        private static OperationRequest LastAction => Servers.Game.Received.LastOrDefault(r => r.OperationCode == (byte)GameOperationCode.ExecAction);

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void PlayerInfoShowsThePilotAndTheShipAsTheServersChangeThemAndMaxHealthInTheWorkshop(bool portrait)
        {
            EnterWorld(portrait);
            var info = Panel<PlayerInfo>(CanvasPanelType.PlayerInfo);
            Until(() => info.hpText.text == "1000/1000");
            Assert.Equal("Ara", info.nameText.text);
            Assert.Equal("RaceIcon1", info.avatarImage.overrideSprite.name);
            Assert.Equal("100/100", info.energyText.text);
            Assert.Equal("1", info.levelText.text);

            Ship(new Hashtable { { "id", "damagable" }, { "health", 600f } }, new Hashtable { { "id", "energy" }, { "current_energy", 40f } });
            Servers.Characters[0]["exp"] = 1500;
            Servers.SelectCharacter.Push(new EventData { Code = (byte)GameEventCodes.UpdateCharacter, Parameters = new ParameterDictionary {
                { 1, new Hashtable { { "selectedCharacterId", "id-Ara" }, { "characters", Servers.Characters.ToArray() } } } } });
            Until(() => info.hpText.text == "600/1000");
            Assert.Equal("40/100", info.energyText.text);
            Until(() => info.levelText.text == "2");
            Assert.Equal(0.25f, info.expProgress.fillAmount);
            Assert.Equal(G.PlayerComponent.transform.position.ToIntString(), info.positionText.text);

            G.Game.EnterWorkshop(WorkshopStrategyType.Defense);
            Until(() => Application.loadedLevelName == "BAngar" && info.hpText.text == "1000/1000");
            Assert.Same(info, Panel<PlayerInfo>(CanvasPanelType.PlayerInfo));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void MoveStopAndTheKeysMoveTheShipUntilTheServerAgreesAndAccelerateOnlyOutOfCombat(bool portrait)
        {
            var ship = EnterWorld(portrait);
            ClickChild(CanvasPanelType.ControlHUDView, "MoveStop");
            Assert.Equal("Move", LastAction.Parameters[(byte)ParameterCode.Action]);
            Until(() => ship.isShipMoved);
            Assert.Equal("empty1", Panel<MoveStopButton>(CanvasPanelType.ControlHUDView).moveButtonIcon.overrideSprite.name);
            Host.TapKey(KeyCode.S);
            Until(() => ship.isShipStopped);
            Assert.Equal("Stop", LastAction.Parameters[(byte)ParameterCode.Action]);

            // The server stops the ship against the player's wish: the button sends Move again.
            Host.TapKey(KeyCode.W);
            Until(() => ship.isShipMoved);
            Ship(new Hashtable { { "id", "ship_movable" }, { "speed", 0f } });
            Until(() => ship.isShipStopped);
            Until(() => ship.isShipMoved);

            ClickChild(CanvasPanelType.ControlHUDView, "Accelerate/Button");
            Assert.True(ship.shiftPressed);
            Assert.Equal(new object[] { true }, LastAction.Parameters[(byte)ParameterCode.Parameters]);
            Ship(new Hashtable { { "id", "TARGET" }, { "in_combat", true } });
            Until(() => !ship.shiftPressed);
            ClickChild(CanvasPanelType.ControlHUDView, "Accelerate/Button");
            Assert.False(ship.shiftPressed);
            Assert.EndsWith("No acceleration in combat</color>", MainCanvas.Get.logView.GetComponentsInChildren<Text>().First().text);
        }

        private static string LastLog => MainCanvas.Get.logView.GetComponentsInChildren<Text>().First().text;

        private static bool Loaded(string scene) => Application.loadedLevelName == scene && !MainCanvas.Get.mLoadingScene;

        private static GameActionsBase OpenActions()
        {
            var hud = MainCanvas.Get.hud;
            Host.Click(hud.toggle.gameObject);
            Assert.True(hud.actions.gameObject.activeSelf);
            return hud.actions;
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void TheActionBarShowsTheSetOfThePlaceAndItsButtonsOpenTheirPanels(bool portrait)
        {
            EnterWorld(portrait);
            var actions = OpenActions();
            Frames(1);
            Assert.Null(actions.storeButton);
            Assert.Null(actions.transform.Find("Store"));
            Assert.True(actions.mapButton.gameObject.activeSelf);
            Assert.True(actions.groupButton.gameObject.activeSelf);
            Assert.False(actions.exitStationButton.gameObject.activeSelf);

            Host.Click(actions.settingsButton.gameObject);
            Assert.True(MainCanvas.Get.Exists(CanvasPanelType.SelectSettings));
            Assert.Equal(Nebula.UI.Utils.RGB(253, 150, 28), actions.settingsImage.color);
            ClickChild(CanvasPanelType.SelectSettings, "CloseButton");
            Assert.Equal(Color.white, actions.settingsImage.color);
            Host.Click(actions.notificationButton.gameObject);
            Assert.True(MainCanvas.Get.Exists(CanvasPanelType.NotificationPanel));
            Host.Click(actions.notificationButton.gameObject);
            Assert.False(MainCanvas.Get.Exists(CanvasPanelType.NotificationPanel));
            Host.Click(actions.panelHubButton.gameObject);
            Until(() => MainCanvas.Get.Exists(CanvasPanelType.PanelHub));
            Host.Click(actions.panelHubButton.gameObject);
            Assert.False(MainCanvas.Get.Exists(CanvasPanelType.PanelHub));

            Ship(new Hashtable { { "id", "TARGET" }, { "in_combat", true } });
            Frames(1);
            Host.Click(actions.mapButton.gameObject);
            Assert.Equal("<color=purple>The map does not open in combat</color>", LastLog);
            Ship(new Hashtable { { "id", "TARGET" }, { "in_combat", false } });
            Frames(1);
            Host.Click(actions.mapButton.gameObject);
            try
            {
                Until(() => MapController.MapExist());
                Assert.False(MainCanvas.Get.hud.toggle.gameObject.activeSelf);
                Assert.False(MainCanvas.Get.GetView(CanvasPanelType.ControlHUDView).activeSelf);
            }
            finally
            {
                MapController.Hide();
            }

            G.Game.EnterWorkshop(WorkshopStrategyType.Defense);
            Until(() => Loaded("BAngar"));
            actions = OpenActions();
            Assert.False(actions.mapButton.gameObject.activeSelf);
            Assert.False(actions.groupButton.gameObject.activeSelf);
            Assert.True(actions.exitStationButton.gameObject.activeSelf);
            Host.Click(actions.exitStationButton.gameObject);
            Assert.Equal((byte)GameOperationCode.ExitWorkshop, Servers.Game.Received.Last().OperationCode);
            Until(() => Loaded("B1") && G.PlayerComponent);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void TheHubOpensWithTheTabsOfThePlaceEachTabItsViewAndCloses(bool portrait)
        {
            EnterWorld(portrait);
            string suffix = portrait ? "_portrait" : string.Empty;
            Host.Click(OpenActions().panelHubButton.gameObject);
            Until(() => MainCanvas.Get.Exists(CanvasPanelType.PanelHub));
            Frames(1);
            var hub = Panel<PanelHubBase>(CanvasPanelType.PanelHub);
            Assert.Equal(new[] { "Inventory", "Ship", "Skills", "Friends" }, hub.transform.Find("Tabs").Cast<Transform>().Select(t => t.name));
            Assert.NotNull(hub.background.GetComponentInChildren<InventoryViewBase>());
            Host.Click(hub.shipToggle.gameObject);
            Frames(1);
            Assert.Equal("ship" + suffix + "(Clone)", hub.background.Cast<Transform>().Single().name);
            Host.TapKey(KeyCode.Escape);
            Assert.False(MainCanvas.Get.Exists(CanvasPanelType.PanelHub));

            G.Game.EnterWorkshop(WorkshopStrategyType.Defense);
            Until(() => Loaded("BAngar"));
            Host.Click(OpenActions().panelHubButton.gameObject);
            Until(() => MainCanvas.Get.Exists(CanvasPanelType.PanelHub));
            Frames(1);
            hub = Panel<PanelHubBase>(CanvasPanelType.PanelHub);
            Assert.Equal(9, hub.transform.Find("Tabs").childCount);
            Host.Click(hub.stationToggle.gameObject);
            Frames(1);
            Assert.Equal(InventoryType.Mobile, hub.background.GetComponentInChildren<InventoryViewBase>().currentType);
            foreach (var (toggle, view) in new[] { (hub.auctionToggle, "auction"), (hub.mailToggle, "mail"), (hub.coalitionToggle, "coalition"), (hub.friendsToggle, "friends"), (hub.raceElectionToggle, "race") })
            {
                Host.Click(toggle.gameObject);
                Frames(1);
                Assert.Equal(view + suffix + "(Clone)", hub.background.Cast<Transform>().Single().name);
            }
            ClickChild(CanvasPanelType.PanelHub, "CloseButton");
            Assert.False(MainCanvas.Get.Exists(CanvasPanelType.PanelHub));
        }
    }
}
