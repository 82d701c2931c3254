/*
 * Drives the client from a fresh start into the world and checks the in-world HUD against server
 * traffic. The Servers helpers play the server side: Ship, GameEvent, SocialEvent and Push push
 * events into the client, while LastAction and the Received lists read back what the client sent.
 * Panels are reached through MainCanvas, and Until and Frames advance the host in 0.125 s steps,
 * so a count of frames stands for time. Most tests run once in landscape and once in portrait; the
 * portrait runs load prefabs whose names end in "_portrait".
 */
using System.Linq;
using Client.UIC.Implementation;
using Common;
using ExitGames.Client.Photon;
using Nebula.Client.Notifications;
using Nebula.Client.Operations.Game;
using Nebula.Example;
using Nebula.Mmo.Games;
using Nebula.Mmo.Games.Strategies.Events;
using Nebula.Mmo.Games.Strategies.Operations.SelectCharacter;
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
        /// <summary>
        /// The null-conditional makes this return null when the panel isn't open, instead of
        /// throwing, so Until conditions can poll a panel that is still being created.
        /// </summary>
        private static T Panel<T>(CanvasPanelType type) where T : Component => MainCanvas.Get.GetView(type)?.GetComponentInChildren<T>();

        /// <summary>
        /// The path is looked up under the panel's root transform. If the panel isn't open or the
        /// path names no child, this throws a NullReferenceException, which fails the test.
        /// </summary>
        private static void ClickChild(CanvasPanelType type, string path) => Host.Click(MainCanvas.Get.GetView(type).transform.Find(path).gameObject);

        /// <summary>
        /// Sends an ItemProperties event for the player's own item, "ref-pilot". Each hashtable
        /// carries an "id" naming one ship component, plus the values the client should take for
        /// it, such as health, current_energy, speed or in_combat.
        /// </summary>
        private static void Ship(params Hashtable[] components) => Servers.Game.Push(new EventData { Code = (byte)GameServerEventCode.ItemProperties, Parameters = new ParameterDictionary {
            { (byte)ParameterCode.PersistentEntityId, "ref-pilot" }, { (byte)ParameterCode.ItemType, (byte)ItemType.player }, { (byte)ParameterCode.Info, components } } });

        /// <summary>
        /// Returns the newest ExecAction request the game server got, or null if none was sent.
        /// Asserting on its Parameters then throws rather than comparing.
        /// </summary>
        private static OperationRequest LastAction => Servers.Game.Received.LastOrDefault(r => r.OperationCode == (byte)GameOperationCode.ExecAction);

        /// <summary>
        /// The log view's first Text is its newest line. The ordering assertion in the log test
        /// confirms that newest comes first.
        /// </summary>
        private static string LastLog => LogLines.First().text;

        /// <summary>
        /// The scene name alone isn't enough: the canvas's loading flag must also be clear before
        /// the HUD of the new scene is used.
        /// </summary>
        private static bool Loaded(string scene) => Application.loadedLevelName == scene && !MainCanvas.Get.mLoadingScene;

        /// <summary>
        /// Shows the action bar by clicking the HUD toggle. The assertion fails at once if the
        /// click didn't leave the bar active.
        /// </summary>
        private static GameActionsBase OpenActions()
        {
            var hud = MainCanvas.Get.hud;
            Host.Click(hud.toggle.gameObject);
            Assert.True(hud.actions.gameObject.activeSelf);
            return hud.actions;
        }

        /// <summary>
        /// Enters the world with the game server giving the ship's buttons these skills by slot (slot 0:
        /// 0x3E8 for 30 energy, slot 1: 0x3ED for 500) and waits for the buttons to take them.
        /// </summary>
        private static SkillButton[] Skills(bool portrait = false)
        {
            // Servers.Skills is assigned between the character screen and Play, so the slots are
            // already in place when the world is entered. Slot 1 costs 500 energy against the
            // ship's 100, which the low-energy test relies on.
            ToCharacterScreen(portrait);
            Servers.Skills = new[] { (0x3E8, 2f, false, 0f), (0x3ED, 0f, true, 0f) };
            PlayCharacter();
            var buttons = MainCanvas.Get.GetView(CanvasPanelType.ControlHUDView).GetComponentsInChildren<SkillButton>();
            // The button array is fetched once, so it must already hold the slot buttons. Waiting
            // for slot 1 to get its skill, then running four more frames, lets both buttons finish
            // taking their skills.
            Until(() => buttons[1].skill != null);
            Frames(4);
            return buttons;
        }

        /// <summary>
        /// A generic game-server event addressed to the player's item. The sub-code picks the kind
        /// of event and the payload goes under Data.
        /// </summary>
        private static void GameEvent(CustomEventCode code, Hashtable data) => Servers.Game.Push(new EventData { Code = (byte)GameServerEventCode.Generic, Parameters = new ParameterDictionary {
            { (byte)ParameterCode.SubCode, (byte)code }, { (byte)ParameterCode.PersistentEntityId, "ref-pilot" }, { (byte)ParameterCode.ItemType, (byte)ItemType.player }, { (byte)ParameterCode.Data, data } } });

        /// <summary>
        /// Unlike GameEvent, this goes through the select-character server, and its sub-code is
        /// sent as an int rather than a byte.
        /// </summary>
        private static void SocialEvent(SelectCharacterGenericEventSubCode code, Hashtable data) => Servers.SelectCharacter.Push(new EventData { Code = (byte)GameEventCodes.Generic, Parameters = new ParameterDictionary {
            { (byte)ParameterKey.SubCode, (int)code }, { (byte)ParameterKey.AdditionalData, data } } });

        /// <summary>
        /// Pushes a PushReceived message. The push type decides whether the client shows a message
        /// box, an event message or a log line, as the last test checks.
        /// </summary>
        private static void Push(PushType type, string title, string body) => SocialEvent(SelectCharacterGenericEventSubCode.PushReceived,
            new Hashtable { { (byte)ParameterKey.BodyType, (byte)type }, { (byte)ParameterKey.Title, title }, { (byte)ParameterKey.Body, body } });

        /// <summary>
        /// Every Text under the log view, newest first. The log test expects this list to hold at
        /// most 50 lines.
        /// </summary>
        private static Text[] LogLines => MainCanvas.Get.logView.GetComponentsInChildren<Text>();

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void PlayerInfoShowsThePilotAndTheShipAsTheServersChangeThemAndMaxHealthInTheWorkshop(bool portrait)
        {
            // Starting values come from the character and the default ship: full health of 1000,
            // energy 100 and level 1. The race icon name follows from the default race,
            // Borguzands.
            EnterWorld(portrait);
            var info = Panel<PlayerInfo>(CanvasPanelType.PlayerInfo);
            Until(() => info.hpText.text == "1000/1000");
            Assert.Equal("Ara", info.nameText.text);
            Assert.Equal("RaceIcon1", info.avatarImage.overrideSprite.name);
            Assert.Equal("100/100", info.energyText.text);
            Assert.Equal("1", info.levelText.text);

            // The ship's health and energy drop and the stored character's exp rises to 1500.
            // UpdateCharacter then sends the whole character list again, so the client re-reads
            // the level from it.
            Ship(new Hashtable { { "id", "damagable" }, { "health", 600f } }, new Hashtable { { "id", "energy" }, { "current_energy", 40f } });
            Servers.Characters[0]["exp"] = 1500;
            Servers.SelectCharacter.Push(new EventData { Code = (byte)GameEventCodes.UpdateCharacter, Parameters = new ParameterDictionary {
                { 1, new Hashtable { { "selectedCharacterId", "id-Ara" }, { "characters", Servers.Characters.ToArray() } } } } });
            // Reaching level 2 attaches a LvlEffect to the ship. Each module must still have
            // exactly one material afterwards.
            Until(() => G.PlayerComponent.GetComponentInChildren<LvlEffect>() != null);
            Assert.All(G.PlayerItem.GetShipModel().GetModules().Cast<ShipModule>(), module => Assert.Single(module.GetComponent<Renderer>().materials));
            Until(() => info.hpText.text == "600/1000");
            Assert.Equal("40/100", info.energyText.text);
            Until(() => info.levelText.text == "2");
            // With exp 1500 the client shows level 2 and a progress bar a quarter full.
            Assert.Equal(0.25f, info.expProgress.fillAmount);
            Assert.Equal(G.PlayerComponent.transform.position.ToIntString(), info.positionText.text);

            G.Game.EnterWorkshop(WorkshopStrategyType.Defense);
            // In the workshop, health shows the full 1000 again. Assert.Same checks that the
            // PlayerInfo panel was reused rather than rebuilt.
            Until(() => Application.loadedLevelName == "BAngar" && info.hpText.text == "1000/1000");
            Assert.Same(info, Panel<PlayerInfo>(CanvasPanelType.PlayerInfo));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void MoveStopAndTheKeysMoveTheShipUntilTheServerAgreesAndAccelerateOnlyOutOfCombat(bool portrait)
        {
            var ship = EnterWorld(portrait);
            // The button sends a Move action at once, but the ship counts as moved only when the
            // server's state agrees, hence the wait.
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
            // A server speed of 0 stops the ship. Because the player still wants to move, the
            // client sends Move again and the ship moves once more.
            Ship(new Hashtable { { "id", "ship_movable" }, { "speed", 0f } });
            Until(() => ship.isShipStopped);
            Until(() => ship.isShipMoved);

            // Acceleration sends an action whose parameters are the single value true, and it sets
            // shiftPressed.
            ClickChild(CanvasPanelType.ControlHUDView, "Accelerate/Button");
            Assert.True(ship.shiftPressed);
            Assert.Equal(new object[] { true }, LastAction.Parameters[(byte)ParameterCode.Parameters]);
            // Entering combat clears the acceleration. A second press is then refused and the
            // refusal is written to the log.
            Ship(new Hashtable { { "id", "TARGET" }, { "in_combat", true } });
            Until(() => !ship.shiftPressed);
            ClickChild(CanvasPanelType.ControlHUDView, "Accelerate/Button");
            Assert.False(ship.shiftPressed);
            Assert.EndsWith("No acceleration in combat</color>", MainCanvas.Get.logView.GetComponentsInChildren<Text>().First().text);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void TheActionBarShowsTheSetOfThePlaceAndItsButtonsOpenTheirPanels(bool portrait)
        {
            EnterWorld(portrait);
            var actions = OpenActions();
            Frames(1);
            // In space the bar has no store button at all: both the field and the child object are
            // missing. Map and group buttons show, and exit-station is hidden.
            Assert.Null(actions.storeButton);
            Assert.Null(actions.transform.Find("Store"));
            Assert.True(actions.mapButton.gameObject.activeSelf);
            Assert.True(actions.groupButton.gameObject.activeSelf);
            Assert.False(actions.exitStationButton.gameObject.activeSelf);

            Host.Click(actions.settingsButton.gameObject);
            Assert.True(MainCanvas.Get.Exists(CanvasPanelType.SelectSettings));
            // The settings icon turns orange, RGB(253, 150, 28), while the settings menu is open
            // and goes back to white when it closes.
            Assert.Equal(Nebula.UI.Utils.RGB(253, 150, 28), actions.settingsImage.color);
            ClickChild(CanvasPanelType.SelectSettings, "CloseButton");
            Assert.Equal(Color.white, actions.settingsImage.color);
            Host.Click(actions.notificationButton.gameObject);
            Assert.True(MainCanvas.Get.Exists(CanvasPanelType.NotificationPanel));
            Host.Click(actions.notificationButton.gameObject);
            Assert.False(MainCanvas.Get.Exists(CanvasPanelType.NotificationPanel));
            Host.Click(actions.panelHubButton.gameObject);
            // The hub opens over several frames, so it is awaited. The notification panel opens
            // within the same click.
            Until(() => MainCanvas.Get.Exists(CanvasPanelType.PanelHub));
            Host.Click(actions.panelHubButton.gameObject);
            Assert.False(MainCanvas.Get.Exists(CanvasPanelType.PanelHub));

            Ship(new Hashtable { { "id", "TARGET" }, { "in_combat", true } });
            // One frame lets the client apply the in_combat property before the map button is
            // pressed.
            Frames(1);
            Host.Click(actions.mapButton.gameObject);
            Assert.Equal("<color=purple>The map does not open in combat</color>", LastLog);
            Ship(new Hashtable { { "id", "TARGET" }, { "in_combat", false } });
            Frames(1);
            Host.Click(actions.mapButton.gameObject);
            // The finally block hides the map even if an assertion throws. While the map is open,
            // the HUD toggle and the control HUD are hidden.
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
            // In the workshop the map and group buttons hide and exit-station shows. Exiting sends
            // ExitWorkshop and ends back in the B1 scene with the player's ship.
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
            // Portrait runs load the portrait prefabs, whose clone names carry this suffix.
            string suffix = portrait ? "_portrait" : string.Empty;
            Host.Click(OpenActions().panelHubButton.gameObject);
            Until(() => MainCanvas.Get.Exists(CanvasPanelType.PanelHub));
            Frames(1);
            var hub = Panel<PanelHubBase>(CanvasPanelType.PanelHub);
            // In space the hub has four tabs, in this order, and opens on the inventory.
            Assert.Equal(new[] { "Inventory", "Ship", "Skills", "Friends" }, hub.transform.Find("Tabs").Cast<Transform>().Select(t => t.name));
            Assert.NotNull(hub.background.GetComponentInChildren<InventoryViewBase>());
            Host.Click(hub.shipToggle.gameObject);
            Frames(1);
            // Each tab replaces the background's content with a single view, named after its
            // prefab's clone.
            Assert.Equal("ship" + suffix + "(Clone)", hub.background.Cast<Transform>().Single().name);
            Host.TapKey(KeyCode.Escape);
            Assert.False(MainCanvas.Get.Exists(CanvasPanelType.PanelHub));

            G.Game.EnterWorkshop(WorkshopStrategyType.Defense);
            Until(() => Loaded("BAngar"));
            Host.Click(OpenActions().panelHubButton.gameObject);
            Until(() => MainCanvas.Get.Exists(CanvasPanelType.PanelHub));
            Frames(1);
            hub = Panel<PanelHubBase>(CanvasPanelType.PanelHub);
            // The workshop hub has nine tabs. Its station tab opens the inventory on the Mobile
            // type.
            Assert.Equal(9, hub.transform.Find("Tabs").childCount);
            Host.Click(hub.stationToggle.gameObject);
            Frames(1);
            Assert.Equal(InventoryType.Mobile, hub.background.GetComponentInChildren<InventoryViewBase>().currentType);
            // Each toggle must leave exactly one view, whose name starts with the given prefix.
            foreach (var (toggle, view) in new[] { (hub.auctionToggle, "auction"), (hub.mailToggle, "mail"), (hub.coalitionToggle, "coalition"), (hub.friendsToggle, "friends"), (hub.raceElectionToggle, "race") })
            {
                Host.Click(toggle.gameObject);
                Frames(1);
                Assert.Equal(view + suffix + "(Clone)", hub.background.Cast<Transform>().Single().name);
            }
            ClickChild(CanvasPanelType.PanelHub, "CloseButton");
            Assert.False(MainCanvas.Get.Exists(CanvasPanelType.PanelHub));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void EscapeOrTheSettingsButtonOpenTheSettingsMenuWhichLeadsToOptionsAndFeedback(bool portrait)
        {
            EnterWorld(portrait);
            // Escape toggles the settings menu: one press opens it and the next closes it.
            Host.TapKey(KeyCode.Escape);
            Assert.True(MainCanvas.Get.Exists(CanvasPanelType.SelectSettings));
            Host.TapKey(KeyCode.Escape);
            Assert.False(MainCanvas.Get.Exists(CanvasPanelType.SelectSettings));

            Host.Click(OpenActions().settingsButton.gameObject);
            // Options and Feedback each close the settings menu and open their own panel in its
            // place.
            ClickChild(CanvasPanelType.SelectSettings, "OptionsButton");
            Assert.False(MainCanvas.Get.Exists(CanvasPanelType.SelectSettings));
            Assert.NotNull(Panel<UserSettingsView>(CanvasPanelType.UserSettings));
            Frames(30);
            Host.TapKey(KeyCode.Escape);
            Assert.False(MainCanvas.Get.Exists(CanvasPanelType.UserSettings));

            Host.TapKey(KeyCode.Escape);
            ClickChild(CanvasPanelType.SelectSettings, "FeedbackButton");
            Assert.False(MainCanvas.Get.Exists(CanvasPanelType.SelectSettings));
            Assert.NotNull(Panel<FeedbackView>(CanvasPanelType.FeedbackView));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void TheFeedbackViewOpensTheGamesPagesAndCloses(bool portrait)
        {
            EnterWorld(portrait);
            Host.TapKey(KeyCode.Escape);
            ClickChild(CanvasPanelType.SelectSettings, "FeedbackButton");
            // The three buttons open their pages in click order. The forum button opens the same
            // page as the first button.
            foreach (string button in new[] { "FacebookButton", "VkontakteButton", "ForumButton" }) ClickChild(CanvasPanelType.FeedbackView, button);
            Assert.Equal(new[] { "https://www.facebook.com/examplespacegame", "https://vk.com/examplespacegame", "https://www.facebook.com/examplespacegame" }, Host.OpenedUrls);
            ClickChild(CanvasPanelType.FeedbackView, "CloseButton");
            Assert.False(MainCanvas.Get.Exists(CanvasPanelType.FeedbackView));
            // Closing the feedback view must not ask the program to quit.
            Assert.False(Host.QuitRequested);
        }

        [Fact]
        public void TheGameKeysUseTheSkillOfTheirSlotOrTellOfLowEnergyAndToggleTheMap()
        {
            var buttons = Skills();
            // Key 1 uses slot 0, sending RequestUseSkill with that slot index, and the used button
            // becomes non-interactable.
            Host.TapKey(KeyCode.Alpha1);
            Assert.Equal("RequestUseSkill", LastAction.Parameters[(byte)ParameterCode.Action]);
            Assert.Equal(new object[] { 0 }, LastAction.Parameters[(byte)ParameterCode.Parameters]);
            Assert.False(buttons[0].useButton.interactable);
            // Keys 2 and 3 must send nothing. Slot 1's skill costs more energy than the ship has,
            // so the client logs a warning and turns the energy text red.
            int sent = Servers.Game.Received.Count;
            Host.TapKey(KeyCode.Alpha2);
            Host.TapKey(KeyCode.Alpha3);
            Assert.Equal(sent, Servers.Game.Received.Count);
            Assert.Equal("<color=orange>Not enough energy</color>", LastLog);
            Assert.Equal(Color.red, Panel<PlayerInfo>(CanvasPanelType.PlayerInfo).energyText.color);
            // Nine frames, 1.125 s, later the energy text is white again.
            Frames(9);
            Assert.Equal(Color.white, Panel<PlayerInfo>(CanvasPanelType.PlayerInfo).energyText.color);

            // M opens the map, which is built over several frames and so awaited. A second M
            // closes it at once.
            Host.TapKey(KeyCode.M);
            Until(() => MapController.MapExist());
            Host.TapKey(KeyCode.M);
            Assert.False(MapController.MapExist());
        }

        [Fact]
        public void KeysGoToTheGameOnlyInTheWorldAndNotWhileTypingAndEscapeClosesTheTopPanelFirst()
        {
            ToCharacterScreen();
            // On the character screen, game keys do nothing: W and Escape open no settings menu
            // there.
            Host.TapKey(KeyCode.W);
            Host.TapKey(KeyCode.Escape);
            Assert.False(MainCanvas.Get.Exists(CanvasPanelType.SelectSettings));
            Frames(30);

            PlayCharacter();
            // A focused input field swallows game keys, so W sends nothing, while Escape still
            // opens the settings menu.
            var input = new GameObject("Input").AddComponent<InputField>();
            input.ActivateInputField();
            int sent = Servers.Game.Received.Count;
            Host.TapKey(KeyCode.W);
            Assert.Equal(sent, Servers.Game.Received.Count);
            Host.TapKey(KeyCode.Escape);
            Assert.True(MainCanvas.Get.Exists(CanvasPanelType.SelectSettings));
            input.DeactivateInputField();
            Host.TapKey(KeyCode.W);
            Assert.Equal("Move", LastAction.Parameters[(byte)ParameterCode.Action]);

            Frames(30);
            Host.Click(OpenActions().panelHubButton.gameObject);
            Until(() => MainCanvas.Get.Exists(CanvasPanelType.PanelHub));
            // Escape closes only the topmost panel: the hub goes first and the settings menu stays
            // open until the next Escape.
            Host.TapKey(KeyCode.Escape);
            Assert.False(MainCanvas.Get.Exists(CanvasPanelType.PanelHub));
            Assert.True(MainCanvas.Get.Exists(CanvasPanelType.SelectSettings));
            Frames(30);
            Host.TapKey(KeyCode.Escape);
            Assert.False(MainCanvas.Get.Exists(CanvasPanelType.SelectSettings));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void AUsedSkillBecomesTheContextTipAndTimedTipsShowOnceWithTheirSound(bool portrait)
        {
            var buttons = Skills(portrait);
            var tips = Find<ContextTips>();
            // Clicking the skill's button makes its description and icon the context tip. The tip
            // view stays hidden until the tip toggle is pressed.
            Host.Click(buttons[0].gameObject);
            Assert.Equal(NRes.Get.strings.skillDescriptionResolver.Resolve(Race.Borguzands, NRes.Get.raw.SkillData(0x3E8)), tips.tipView.text.text);
            Assert.Equal("000003E8", tips.tipView.image.overrideSprite.name);
            Assert.False(tips.tipView.gameObject.activeSelf);
            Host.Click(tips.toggle.gameObject);
            Assert.True(tips.tipView.gameObject.activeSelf);

            Host.Click(OpenActions().panelHubButton.gameObject);
            Until(() => MainCanvas.Get.Exists(CanvasPanelType.PanelHub));
            Frames(8);
            Host.Click(Panel<PanelHubBase>(CanvasPanelType.PanelHub).skillsToggle.gameObject);
            // Opening the skills tab brings up timed tip t002 and plays the notification clip.
            Until(() => MainCanvas.Get.Exists(CanvasPanelType.TipView));
            var tip = Panel<TipView>(CanvasPanelType.TipView);
            Assert.Equal("Press a skill's button or its key 1 to 6 to use it", tip.text.text);
            Assert.Equal("t002", tip.image.overrideSprite.name);
            Assert.Equal("Notification", Find<AudioControloller>().uiSource.clip.name);
            Host.Click(tip.button.gameObject);
            Assert.False(MainCanvas.Get.Exists(CanvasPanelType.TipView));
            // Closing the tip records it in PlayerPrefs, so reopening the skills tab doesn't show
            // it again.
            Assert.Equal(1, PlayerPrefs.GetInt("tip_shown_t002"));
            Host.Click(Panel<PanelHubBase>(CanvasPanelType.PanelHub).inventoryToggle.gameObject);
            Host.Click(Panel<PanelHubBase>(CanvasPanelType.PanelHub).skillsToggle.gameObject);
            Frames(8);
            Assert.False(MainCanvas.Get.Exists(CanvasPanelType.TipView));
            Host.TapKey(KeyCode.Escape);

            G.Game.EnterWorkshop(WorkshopStrategyType.Defense);
            Until(() => Loaded("BAngar"));
            Assert.True(tips.toggle.gameObject.activeSelf);
            Host.Click(OpenActions().panelHubButton.gameObject);
            // In the workshop, opening the hub shows tip t001 with the pilot's name in green.
            Until(() => MainCanvas.Get.Exists(CanvasPanelType.TipView));
            Assert.Equal("<color=#00FF00FF>Ara</color>, the cargo holds what you collect in space", Panel<TipView>(CanvasPanelType.TipView).text.text);
            // 81 frames, 10.125 s, later that tip has closed itself and is recorded as shown.
            Frames(81);
            Assert.False(MainCanvas.Get.Exists(CanvasPanelType.TipView));
            Assert.Equal(1, PlayerPrefs.GetInt("tip_shown_t001"));
        }

        [Fact]
        public void TheLogAddsTheServersLinesKeepsFiftyCachesThemWhileHiddenAndEventMessagesTakeTurns()
        {
            EnterWorld();
            SocialEvent(SelectCharacterGenericEventSubCode.CreditsReceived, new Hashtable { { (byte)ParameterKey.PlayerCredits, 250 } });
            GameEvent(CustomEventCode.ReceiveExp, new Hashtable { { (byte)ParameterCode.ExpCount, 40 } });
            GameEvent(CustomEventCode.TeleportationJump, new Hashtable { { (byte)ParameterCode.ReturnCode, (int)RPCErrorCode.TOO_FAR } });
            // Three events from two servers land as three log lines, with the newest first.
            Until(() => LogLines.Length == 3);
            Assert.Equal(new[] { "<color=red>The target is too far</color>", "You receive 40 experience", "You receive 250 credits" }, LogLines.Select(t => t.text));

            // The shots are sent only once the client knows bot-B1, so both sides of each hit can
            // be named.
            Until(() => G.Game.HasItem((byte)ItemType.bot, "bot-B1"));
            void Shot(string source, ItemType type, int skill, string target, ItemType targetType, float damage) => Servers.Game.Push(Servers.ObjectEvent(GameServerEventCode.FireShot,
                source, (byte)type, new Hashtable { { "skill_id", skill }, { "target_id", target }, { "target_type", (byte)targetType }, { "damage", damage }, { "is_hitted", true }, { "is_hit_allowed", true } }));
            Shot("ref-pilot", ItemType.player, 0x3EE, "bot-B1", ItemType.bot, 100f);
            Shot("bot-B1", ItemType.bot, -1, "ref-pilot", ItemType.player, 10f);
            Until(() => LogLines.Length == 5);
            // The bot's shot, sent last, is the newest line; the player's own shot is the one
            // below it.
            Assert.Equal(new[] { "bot-B1 hits you for 10", "Ara hits for 100" }, LogLines.Take(2).Select(t => t.text));

            // 5 existing lines plus 50 new ones make 55. The log keeps the newest 50, exp 50 down
            // to exp 1, so all five earlier lines are dropped.
            for (int i = 1; i <= 50; i++) GameEvent(CustomEventCode.ReceiveExp, new Hashtable { { (byte)ParameterCode.ExpCount, i } });
            Until(() => LastLog == "You receive 50 experience");
            Assert.Equal(50, LogLines.Length);
            Assert.Equal("You receive 1 experience", LogLines.Last().text);

            MmoEngine.Get.ExitMenu();
            Until(() => Loaded(Scenes.SelectCharacter));
            // Outside the world the log is hidden. A line arriving then is held and shown once the
            // world is entered again, with the count still at 50.
            Assert.False(MainCanvas.Get.logView.gameObject.activeSelf);
            SocialEvent(SelectCharacterGenericEventSubCode.CreditsReceived, new Hashtable { { (byte)ParameterKey.PlayerCredits, 7 } });
            Frames(2);
            PlayCharacter();
            Assert.Equal("You receive 7 credits", LastLog);
            Assert.Equal(50, LogLines.Length);

            Push(PushType.EventMessageBox, string.Empty, "first");
            Push(PushType.EventMessageBox, string.Empty, "second");
            // The event messages take turns, with only the first active. After 41 frames, 5.125 s,
            // it is destroyed and the second shows; 41 frames later that one is gone too.
            Until(() => MainCanvas.Get.GetComponentsInChildren<EventMessages>(true).Length == 2);
            var messages = MainCanvas.Get.GetComponentsInChildren<EventMessages>(true);
            Assert.Equal(new[] { "first", "second" }, messages.Select(m => m.GetComponentInChildren<Text>(true).text));
            Assert.Equal(new[] { true, false }, messages.Select(m => m.gameObject.activeSelf));
            Frames(41);
            // Assert.False on a Unity object passes once the object is destroyed, because a
            // destroyed object converts to false.
            Assert.False(messages[0]);
            Assert.True(messages[1].gameObject.activeSelf);
            Frames(41);
            Assert.False(messages[1]);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void NotificationsPopUpCountOnTheBadgeListWithTheirTextsAndAreAnswered(bool portrait)
        {
            EnterWorld(portrait);
            try
            {
                var actions = OpenActions();
                var badge = actions.GetComponentInChildren<NotificationButton>();
                // A friend request raises the badge count to 1 and briefly shows a pop-up. Its
                // text is built from the sender and message held in the data table.
                Servers.Notify("ref-pilot", new Hashtable { { "text", "s_friend_request" }, { "subType", (int)NotificationSubType.FriendRequestReceivedAlert },
                    { "sourceServiceType", (int)NotificationSourceServiceType.FriendsService }, { "respondAction", 1 }, { "data", new Hashtable { { 228, "Bo" }, { 7, "fly with me" } } } });
                Until(() => badge.newNotificationCountText.text == "1");
                Frames(1);
                var popUp = MainCanvas.Get.transform.Find("NotificationMessage(Clone)");
                Assert.Equal("Bo asks to be your friend: fly with me", popUp.GetComponentInChildren<Text>().text);
                Frames(41);
                Assert.False(popUp);

                Host.Click(actions.notificationButton.gameObject);
                Until(() => Panel<NotificationView>(CanvasPanelType.NotificationPanel) != null);
                var row = Panel<NotificationView>(CanvasPanelType.NotificationPanel);
                Assert.Equal("Bo asks to be your friend: fly with me", row.notificationText.text);
                // Accepting sends HandleNotification with the notification's id and Accept set to
                // true. The badge then clears and the OK button hides.
                Host.Click(row.okButton.gameObject);
                var handle = Servers.SelectCharacter.Received.Last(r => r.OperationCode == (byte)SelectCharacterOperationCode.HandleNotification);
                // The ids "n1" and "n2" follow from the server numbering notifications in the
                // order they are sent.
                Assert.Equal("n1", handle.Parameters[(byte)ParameterCode.Id]);
                Assert.Equal(true, handle.Parameters[(byte)ParameterCode.Accept]);
                Until(() => badge.newNotificationCountText.text == string.Empty);
                Assert.False(row.okButton.gameObject.activeSelf);

                // The purchase notice is added below the friend request. Deleting the first row
                // leaves only n2.
                Servers.Notify("ref-pilot", new Hashtable { { "subType", (int)NotificationSubType.PurchaseSuccessAlert }, { "data", new Hashtable { { 193, 3 } } } });
                var content = Panel<NotificationPanel>(CanvasPanelType.NotificationPanel).content;
                Until(() => content.childCount == 2);
                Assert.Equal("You bought 3 items", content.GetChild(1).GetComponent<NotificationView>().notificationText.text);
                Host.Click(content.GetChild(0).GetComponent<NotificationView>().deleteButton.gameObject);
                Until(() => content.childCount == 1);
                Assert.Equal("n2", content.GetChild(0).GetComponent<NotificationView>().notificationID);

                // Over 81 frames, 10.125 s, the client asks the server for notifications again on
                // its own.
                int asked = Servers.SelectCharacter.Received.Count(r => r.OperationCode == (byte)SelectCharacterOperationCode.GetNotifications);
                Frames(81);
                Assert.True(Servers.SelectCharacter.Received.Count(r => r.OperationCode == (byte)SelectCharacterOperationCode.GetNotifications) > asked);
            }
            finally
            {
                // Runs even when an assertion fails, and empties the notifications kept on
                // GameData.instance so they don't carry into later tests.
                GameData.instance.notifications.ParseInfo(new Hashtable());
            }
        }

        [Fact]
        public void TheServersPushesShowAMessageBoxAnEventMessageOrALogLine()
        {
            EnterWorld();
            // A Modal push opens a message box with the title as its caption and the body as its
            // content; OK closes it.
            Push(PushType.Modal, "Maintenance", "The servers restart at noon");
            Until(() => MainCanvas.Get.Exists(CanvasPanelType.MessageBox));
            var box = Panel<MessageBoxView>(CanvasPanelType.MessageBox);
            Assert.Equal("Maintenance", box.captionText.text);
            Assert.Equal("The servers restart at noon", box.contentText.text);
            Host.Click(box.okButton.gameObject);
            Assert.False(MainCanvas.Get.Exists(CanvasPanelType.MessageBox));

            // An EventMessageBox push becomes an event message, and a StrategicalMail push becomes
            // a log line.
            Push(PushType.EventMessageBox, string.Empty, "The Borguzands hold B1");
            Push(PushType.StrategicalMail, string.Empty, "Fleet report: all quiet");
            Until(() => LogLines.Length == 1);
            Assert.Equal("Fleet report: all quiet", LastLog);
            Assert.Equal("The Borguzands hold B1", Find<EventMessages>().GetComponentInChildren<Text>().text);
        }
    }
}
