/*
 * Enters the world through the host helpers and checks how the client turns the game server's
 * spawns and events into items, views, screen markers, target panels, context menus, skill buttons
 * and effects. It also checks which ExecAction operations the client sends back. Helpers at the
 * top wait for an item by type and id, reach its screen marker or a panel of MainCanvas, and read
 * the latest action sent; later helpers pick a skill slot and use a skill on a target. Tests push
 * events through Servers.Game or Servers.Spawn, then poll with Until or advance a fixed number of
 * Frames. That frame count decides whether a timed effect, arrow or gate is expected still present
 * or already gone. World objects are named as their kind plus the world, such as "bot-B1".
 */
using System.Linq;
using Common;
using Nebula.Example;
using Nebula.Effects;
using Nebula.Mmo.Games;
using Nebula.Mmo.Games.Strategies.Events;
using Nebula.Mmo.Items;
using Nebula.UI;
using Nebula.UI.Base;
using Nebula.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Nebula.Tests
{
    /// <summary>The world's objects, targets, skills and effects, from the start into the world.</summary>
    public class WorldObjectTests : HostTest
    {
        internal static Item Object(ItemType type, string id)
        {
            // The wait guarantees that the item exists, so the result of TryGetItem is not
            // checked.
            Until(() => G.Game.HasItem((byte)type, id));
            G.Game.TryGetItem((byte)type, id, out var item);
            return item;
        }

        /// <summary>
        /// The marker is the ScreenView of the BaseSpaceObject on the item's view.
        /// </summary>
        internal static ScreenObjectView Marker(Item item) => item.View.GetComponent<BaseSpaceObject>().ScreenView;

        /// <summary>
        /// Yields null when the panel is not shown, instead of throwing.
        /// </summary>
        private static T Panel<T>(CanvasPanelType type) where T : Component => MainCanvas.Get.GetView(type)?.GetComponentInChildren<T>();

        /// <summary>
        /// Last throws when no ExecAction has been received yet, so this is read only after an
        /// action was sent.
        /// </summary>
        private static string LastAction => (string)Servers.Game.Received.Last(r => r.OperationCode == (byte)GameOperationCode.ExecAction).Parameters[(byte)ParameterCode.Action];

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void TappingAMarkerTargetsTheObjectAndTheServersTargetFillsThePanel(bool portrait)
        {
            EnterWorld(portrait);
            var bot = Object(ItemType.bot, "bot-B1");
            Frames(2);
            Host.Click(Marker(bot).gameObject);
            Until(() => MainCanvas.Get.Exists(CanvasPanelType.TargetObjectView));
            // A tap on the marker sets the player's target locally, and the panel then shows the
            // server's target.
            Assert.Equal("bot-B1", G.PlayerItem.Target.TargetId);
            var info = Panel<TargetInfoView>(CanvasPanelType.TargetObjectView);
            Assert.Equal(bot.Name, info.objectName.text);
            // The panel shows the level as "?", the bot's full 400 health, and 500 A.U. of
            // distance from the ship.
            Assert.Equal("?", info.objectLevel.text);
            Assert.Equal("400/400", info.objectHealth.text);
            Assert.Contains("Dist. 500 A.U.", info.objectDistance.text);
            Assert.Contains("O.D. 0 A.U.", info.objectDistance.text);

            // A second tap on the already targeted marker steers the ship: SetDirection is sent,
            // and Move is the last action.
            Host.Click(Marker(bot).gameObject);
            Frames(1);
            Assert.Contains(Servers.Game.Received, r => r.OperationCode == (byte)GameOperationCode.ExecAction && (string)r.Parameters[(byte)ParameterCode.Action] == "SetDirection");
            Assert.Equal("Move", LastAction);

            // The reset button clears the target, and the panel closes once the target is gone.
            Host.Click(info.resetTargetButton.gameObject);
            Until(() => !MainCanvas.Get.Exists(CanvasPanelType.TargetObjectView));
            Assert.False(G.PlayerItem.Target.HasTarget);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void EachObjectHasItsMarkerAndArrowsPointToFarTargetsAndAttackers(bool portrait)
        {
            var ship = EnterWorld(portrait);
            var bot = Object(ItemType.bot, "bot-B1");
            var teleport = Object(ItemType.teleport, "teleport-B1");
            var station = Object(ItemType.station, "station-B1");
            Frames(10);
            // Six markers are expected in B1, the same total the object list reports.
            Assert.Equal(6, MainCanvas.Get.ObjectScreenPanel().GetComponentsInChildren<ScreenObjectView>().Length);
            Assert.Equal(Color.red, Marker(bot).GetComponent<Image>().color);
            // A marker whose object is not placed on screen is parked at (-1000, -1000), while the
            // bot's marker sits at (640, 360).
            Assert.Equal(new Vector2(-1000f, -1000f), Marker(station).GetComponent<RectTransform>().anchoredPosition);
            Assert.Equal(new Vector2(640f, 360f), Marker(bot).GetComponent<RectTransform>().anchoredPosition);

            Host.Click(Marker(bot).gameObject);
            Until(() => G.PlayerItem.Target.HasTarget);
            Frames(2);
            Assert.Equal("180.0", Marker(bot).GetComponentInChildren<Text>().text);
            // The PlayerAgro child appears only after the player uses a skill on the bot.
            Assert.Null(Marker(bot).transform.Find("PlayerAgro(Clone)"));
            UseSkill(bot, 0);
            Until(() => Marker(bot).transform.Find("PlayerAgro(Clone)") != null);
            // Seventeen frames later neither arrow exists, so the attack on the bot leaves no
            // arrow behind.
            Frames(17);
            Assert.Null(Find<DamageArrow>());
            Assert.Null(Find<HelpArrow>());

            Host.Click(Marker(teleport).gameObject);
            // Targeting the teleport adds a HelpArrow under the ship's view, and moving the ship
            // 2500 units along x removes it within one frame.
            Until(() => Find<HelpArrow>() != null);
            Assert.Same(ship.View.transform, Find<HelpArrow>().transform.parent);
            ship.View.transform.position = new Vector3(2500f, 0f, 0f);
            Frames(1);
            Assert.Null(Find<HelpArrow>());

            // A raider spawns 4000 units out and a hitting FireShot at the ship is pushed; this is
            // expected to bring up a DamageArrow at full alpha that is gone 16 frames later.
            var raider = new Servers.WorldObject { World = "B1", Id = "raider", Type = ItemType.bot, Position = new[] { 4000f, 0f, 100f }, Size = 10f,
                Components = new[] { Servers.Component("BOT", ("sub_type", "BOT")) } };
            Servers.Objects.Add(raider);
            Servers.Spawn(raider);
            Servers.Game.Push(Servers.ObjectEvent(GameServerEventCode.FireShot, "raider", (byte)ItemType.bot, new ExitGames.Client.Photon.Hashtable {
                { "skill_id", -1 }, { "target_id", ship.Id }, { "target_type", (byte)ItemType.player }, { "damage", 10f }, { "is_hitted", true } }));
            Until(() => Find<DamageArrow>() != null);
            Frames(1);
            Assert.Equal(1f, Find<DamageArrow>().GetComponent<ParticleSystem>().startColor.a);
            Frames(16);
            Assert.Null(Find<DamageArrow>());
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void TheObjectListCountsEachKindListsItsRowsAndARowTargetsItsObject(bool portrait)
        {
            EnterWorld(portrait);
            Object(ItemType.teleport, "teleport-B1");
            Frames(2);
            Host.Click(MainCanvas.Get.hud.toggle.gameObject);
            Host.Click(MainCanvas.Get.hud.GetComponentInChildren<GameActions>().objectListButton.gameObject);
            var list = Panel<ObjectTypeList>(CanvasPanelType.ObjectListPanel);
            Frames(1);
            // Counts follow the order of typeViews; the fourth kind has two objects, and the test
            // opens it next.
            Assert.Equal("Objects found: 6", list.totalObjectsText.text);
            Assert.Equal(new[] { "Found: 1", "Found: 1", "Found: 0", "Found: 2", "Found: 1" }, list.typeViews.Select(v => v.objectCountText.text));

            Host.Click(list.typeViews[3].gameObject);
            var rows = list.objectList.GetComponentsInChildren<ObjectListDataView>();
            // The rows keep their list order, with the bot at 500 before the station at 400;
            // rows[1] is therefore the station.
            Assert.Equal(new[] { "500 a.u.", "400 a.u." }, rows.Select(r => r.distanceText.text));
            var raider = new Servers.WorldObject { World = "B1", Id = "raider", Type = ItemType.bot, Position = new[] { 0f, 0f, 900f }, Size = 10f,
                Components = new[] { Servers.Component("BOT", ("sub_type", "BOT")) } };
            Servers.Objects.Add(raider);
            Servers.Spawn(raider);
            // Polls up to 80 frames for a third row, which should be the raider spawned at z 900.
            for (int i = 0; i < 80 && list.objectList.GetComponentsInChildren<ObjectListDataView>().Length < 3; i++) Frames(1);
            Assert.Equal("900 a.u.", list.objectList.GetComponentsInChildren<ObjectListDataView>()[2].distanceText.text);

            // rows was read before the raider arrived, so rows[1] is still the station row.
            Host.Click(rows[1].gameObject);
            Until(() => G.PlayerItem.Target.HasTarget);
            Assert.Equal("station-B1", G.PlayerItem.Target.TargetId);
        }

        /// <summary>The target's actions: the pie over it, the HUD button's list, or the portrait menu panel.</summary>
        internal static ContextMenuItemsBase Menu(string layout)
        {
            // The pie opens by itself once the target is in reach, so it is only waited for.
            if (layout == "pie")
            {
                Until(() => MainCanvas.Get.Exists(CanvasPanelType.PieMenu));
                return Panel<ContextMenuItemsBase>(CanvasPanelType.PieMenu);
            }
            var button = ContextMenuButton.Get;
            // The HUD button becomes interactable only when the target offers actions; the list
            // layout returns the button's items, and portrait returns its panel.
            Until(() => button.contextMenuButton.interactable);
            Host.Click(button.contextMenuButton.gameObject);
            return layout == "list" ? button.menuItems : (ContextMenuItemsBase)Panel<ContextMenuItemsBase>(CanvasPanelType.PortraitContextMenuItems);
        }

        [Theory]
        [InlineData("pie")]
        [InlineData("list")]
        [InlineData("portrait")]
        public void InRangeOfATargetTheMenuOffersItsActionsEachSendingItsRequest(string layout)
        {
            // The pie setting is written before the character screen, so the world starts with the
            // chosen layout.
            PlayerPrefs.SetInt(UserSettings.kPieMenuEnabled, layout == "pie" ? 1 : 0);
            ToCharacterScreen(layout == "portrait");
            // Moves the station behind the ship, to z -180, before the character's world is
            // spawned.
            Servers.Objects.Single(o => o.Id == "station-B1").Position = new[] { 0f, 0f, -180f };
            var ship = PlayCharacter();
            var teleport = Object(ItemType.teleport, "teleport-B1");
            var station = Object(ItemType.station, "station-B1");
            Frames(2);
            Host.Click(MainCanvas.Get.hud.toggle.gameObject);

            Host.Click(Marker(teleport).gameObject);
            var menu = Menu(layout);
            Assert.Equal("Warp", menu.items[0].GetComponentInChildren<Text>().text);
            // Of the teleport's menu items, the first reads "Warp" and the second is hidden.
            Assert.False(menu.items[1].activeSelf);
            Host.Click(menu.items[0]);
            // Warp sends RequestTeleportJump, and the expected reply is OBJECT_NOT_FOUND, which
            // the log shows through its formatter.
            Assert.Equal("RequestTeleportJump", LastAction);
            var log = MainCanvas.Get.logView;
            string error = log.formatter.FormatRPCError(RPCErrorCode.OBJECT_NOT_FOUND);
            Until(() => log.GetComponentsInChildren<Text>().Any(t => t.text == error));

            // The station behind the ship: its row in the object list targets it and turns the camera to it, a tap on its marker flies there.
            if (!MainCanvas.Get.hud.toggle.isOn) Host.Click(MainCanvas.Get.hud.toggle.gameObject);
            Host.Click(MainCanvas.Get.hud.GetComponentInChildren<GameActions>().objectListButton.gameObject);
            var list = Panel<ObjectTypeList>(CanvasPanelType.ObjectListPanel);
            Frames(1);
            Host.Click(list.typeViews[3].gameObject);
            Frames(1);
            // The station's row is found by its distance of 180.
            Host.Click(list.objectList.GetComponentsInChildren<ObjectListDataView>().Single(r => r.distanceText.text == "180 a.u.").gameObject);
            Until(() => G.PlayerItem.Target.TargetId == "station-B1");
            // At 180 units the station is out of reach, so no pie opens and the HUD button stays
            // disabled; tapping its marker flies the ship toward it, and Menu waits until it is in
            // reach, 100 to 150 units away.
            Frames(24);
            Assert.False(MainCanvas.Get.Exists(CanvasPanelType.PieMenu));
            Assert.False(ContextMenuButton.Get.contextMenuButton.interactable);
            Host.Click(Marker(station).gameObject);
            menu = Menu(layout);
            Assert.InRange(Vector3.Distance(ship.View.transform.position, station.View.transform.position), 100f, 150f);
            if (layout == "list")
            {
                // For the list layout: stop the ship, then put it at the origin, 180 from the
                // station, so the menu hides; at z -300 it is 120 away, in reach again.
                Host.TapKey(KeyCode.S);
                Until(() => ship.isShipStopped);
                ship.View.transform.position = Vector3.zero;
                Frames(17);
                Assert.False(menu.gameObject.activeSelf);
                ship.View.transform.position = new Vector3(0f, 0f, -300f);
                menu = Menu(layout);
            }
            Assert.Equal("Enter station", menu.items[0].GetComponentInChildren<Text>().text);
            Host.Click(menu.items[0]);
            // Entering the station loads the "BAngar" scene.
            Until(() => Application.loadedLevelName == "BAngar");
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ASkillButtonUsesItsSkillWhenEnergyAllowsAndTheServersAnswerStartsTheCooldown(bool portrait)
        {
            var ship = EnterWorld(portrait);
            var bot = Object(ItemType.bot, "bot-B1");
            Until(() => SkillSlot(0).skill != null && SkillSlot(2).useButton.interactable);
            Frames(8);

            // With no target, slot 2 is still used: RequestUseSkill is sent, and after the answer
            // the button is usable again with an empty progress fill.
            Host.Click(SkillSlot(2).gameObject);
            Until(() => LastAction == "RequestUseSkill" && SkillSlot(2).useButton.interactable);
            Assert.Equal(0f, SkillSlot(2).progressImage.fillAmount);

            Host.Click(Marker(bot).gameObject);
            Until(() => G.PlayerItem.Target.HasTarget);
            Frames(4);
            int asked = Servers.Game.Received.Count;
            Host.Click(SkillSlot(0).gameObject);
            // The first operation sent after the click carries the skill index 0 as the first
            // element of its Parameters array.
            Assert.Equal(0, ((object[])Servers.Game.Received[asked].Parameters[(byte)ParameterCode.Parameters])[0]);
            Frames(2);
            // Two frames after the answer, the cooldown locks the button with a fill between 0.5
            // and 1; within 16 more frames it unlocks.
            Assert.False(SkillSlot(0).useButton.interactable);
            Assert.InRange(SkillSlot(0).progressImage.fillAmount, 0.5f, 1f);
            Frames(16);
            Assert.True(SkillSlot(0).useButton.interactable);

            // Sets the ship's current energy to 5 through an ItemProperties event; slot 2 then
            // sends nothing and logs the low-energy message.
            Servers.Game.Push(new ExitGames.Client.Photon.EventData { Code = (byte)GameServerEventCode.ItemProperties, Parameters = new ExitGames.Client.Photon.ParameterDictionary {
                { (byte)ParameterCode.PersistentEntityId, ship.Id }, { (byte)ParameterCode.ItemType, (byte)ItemType.player },
                { (byte)ParameterCode.Info, new object[] { Servers.Component("energy", ("current_energy", 5f)) } } } });
            Frames(4);
            asked = Servers.Game.Received.Count;
            Host.Click(SkillSlot(2).gameObject);
            Frames(1);
            Assert.Equal(asked, Servers.Game.Received.Count);
            string low = MainCanvas.Get.logView.formatter.FormatLowEnergy();
            Assert.Contains(MainCanvas.Get.logView.GetComponentsInChildren<Text>(), t => t.text == low);
        }

        /// <summary>
        /// Single throws unless exactly one skill button has the given index.
        /// </summary>
        internal static SkillButton SkillSlot(int index) => MainCanvas.Get.GetView(CanvasPanelType.ControlHUDView).GetComponentsInChildren<SkillButton>().Single(b => b.skillIndex == index);

        /// <summary>Targets the object by its marker and uses the skill of the slot once the button takes it.</summary>
        internal static void UseSkill(Item target, int slot)
        {
            // A null target skips targeting, which lets a slot aimed at the ship itself be used.
            if (target != null && G.PlayerItem.Target.TargetId != target.Id)
            {
                Host.Click(Marker(target).gameObject);
                Until(() => G.PlayerItem.Target.TargetId == target.Id);
            }
            Until(() => SkillSlot(slot).useButton.interactable);
            // Five frames pass after the button becomes usable and before the click.
            Frames(5);
            Host.Click(SkillSlot(slot).gameObject);
        }

        /// <summary>
        /// Yields the last floating message over the item's BaseSpaceObject, or null if there is
        /// none.
        /// </summary>
        private static SkillMessage.Message LastNumberOver(Item item) => SkillMessage.messages.LastOrDefault(m => m.target == item.View.GetComponent<BaseSpaceObject>());

        [Fact]
        public void TheServersSkillUseAndShotEventsPlayTheRacesEffectsAndFloatingNumbers()
        {
            var ship = EnterWorld();
            var bot = Object(ItemType.bot, "bot-B1");
            Until(() => SkillSlot(1).skill != null);

            // Slot 1 with no target heals the ship, which shows a HealEffect and a green "100".
            UseSkill(null, 1);
            Until(() => ship.View.GetComponentInChildren<HealEffect>() != null);
            Frames(1);
            Assert.Equal(("100", Color.green), (LastNumberOver(ship).text, LastNumberOver(ship).color));

            // Slot 2 on the bot adds a SkillDebuff child to the bot's view.
            UseSkill(bot, 2);
            Until(() => bot.View.transform.Find("SkillDebuff(Clone)") != null);

            UseSkill(bot, 0);
            Until(() => Find<BulletFirstPhase>() != null);
            // Polls up to 200 frames for the shot's number; the hit shows a white "100.0" and
            // takes the bot from 400 to 300 health.
            for (int i = 0; i < 200 && LastNumberOver(bot) == null; i++) Frames(1);
            Assert.Equal(("100.0", Color.white), (LastNumberOver(bot).text, LastNumberOver(bot).color));
            Assert.NotNull(GameObject.Find("bulletExplosionPoison(Clone)"));
            Assert.Equal(300f, bot.damagable.health);
        }

        [Fact]
        public void ACriptizoidsLaserHitsItsTargetAndEndsLeavingTheShip()
        {
            var ship = EnterWorld(false, Race.Criptizoids, Workshop.C_LaserEmpire);
            var bot = Object(ItemType.bot, "bot-E1");
            Until(() => SkillSlot(0).skill != null);

            UseSkill(bot, 0);
            Until(() => Find<LaserPhase>() != null);
            Until(() => Find<LaserPhase>() == null);
            // The number shows only after the laser phase ends, and eight frames later the named
            // effect object is gone while the ship model remains.
            Assert.Equal(("100.0", Color.white), (LastNumberOver(bot).text, LastNumberOver(bot).color));
            Frames(8);
            Assert.Null(GameObject.Find("000003EE(Clone)"));
            Assert.NotNull(ship.GetShipModel());
        }

        [Fact]
        public void MissilesFlyToTheirTargetAndExplodeAKilledObjectExplodesByItsKindAndAJumpGateOpensTwoSeconds()
        {
            var ship = EnterWorld();
            var bot = Object(ItemType.bot, "bot-B1");
            var asteroid = Object(ItemType.asteroid, "asteroid-B1");
            Until(() => SkillSlot(0).skill != null);

            UseSkill(bot, 0);
            Until(() => Find<BMissile>() != null);
            Until(() => Find<BMissile>() == null);
            Assert.NotNull(GameObject.Find("BulletExplosion(Clone)"));
            // The missile's BulletExplosion is expected at the ship's position.
            Assert.Equal(ship.View.transform.position, GameObject.Find("BulletExplosion(Clone)").transform.position);

            UseSkill(asteroid, 0);
            // The killed asteroid explodes with Explosion_5 at its position, and both its view and
            // its marker are hidden.
            Until(() => GameObject.Find("Explosion_5(Clone)") != null);
            Assert.Equal(asteroid.View.transform.position, GameObject.Find("Explosion_5(Clone)").transform.position);
            Assert.False(asteroid.View.activeSelf);
            Assert.False(Marker(asteroid).gameObject.activeSelf);
            // A hostile bot (NPC_MOB is BOT's other spelling) has its marker and explodes when killed; its max health in experience levels the pilot up.
            var mob = new Servers.WorldObject { World = "B1", Id = "mob", Type = ItemType.bot, Position = new[] { 0f, 0f, 300f }, Size = 10f,
                Components = new[] { Servers.Component("BOT", ("sub_type", "NPC_MOB")), Servers.Component("damagable", ("health", 100f), ("max_health", 1000f)) } };
            Servers.Objects.Add(mob);
            Servers.Spawn(mob);
            UseSkill(Object(ItemType.bot, "mob"), 0);
            // Matching on the mob's spawn point, (0, 0, 300), keeps the asteroid's explosion from
            // satisfying the wait.
            Until(() => UnityEngine.Object.FindObjectsOfType<Transform>().Any(t => t.name == "Explosion_5(Clone)" && t.position == new Vector3(0f, 0f, 300f)));
            Until(() => ship.View.GetComponentInChildren<LvlEffect>() != null);
            // The kill's experience is expected to bring the pilot to level 2.
            Assert.Equal(2, NRes.Get.raw.Leveling.LevelForExp(GameData.instance.playerInfo.Exp));

            // JumpToPosition with JumpId 7 moves the bot to (100, 0, 500) and opens two JumpGates,
            // which are gone 17 frames later.
            Servers.Game.Push(Servers.ObjectEvent(GameServerEventCode.Generic, bot.Id, (byte)ItemType.bot, new ExitGames.Client.Photon.Hashtable {
                { (byte)ParameterCode.Position, new[] { 100f, 0f, 500f } }, { (byte)ParameterCode.JumpId, 7 } }, CustomEventCode.JumpToPosition));
            Until(() => UnityEngine.Object.FindObjectsOfType<JumpGate>().Length == 2);
            Assert.Equal(new Vector3(100f, 0f, 500f), bot.View.transform.position);
            Frames(17);
            Assert.Empty(UnityEngine.Object.FindObjectsOfType<JumpGate>());
        }

        /// <summary>
        /// Sends a custom event code wrapped in a Generic server event about the given object.
        /// </summary>
        private static void Generic(CustomEventCode code, string id, ItemType type, object data) =>
            Servers.Game.Push(Servers.ObjectEvent(GameServerEventCode.Generic, id, (byte)type, data, code));

        private static ExitGames.Client.Photon.Hashtable Data(params (ParameterCode, object)[] values)
        {
            var data = new ExitGames.Client.Photon.Hashtable();
            // Keys are the ParameterCode values as bytes; a repeated code keeps the last value.
            foreach (var (key, value) in values) data[(byte)key] = value;
            return data;
        }

        [Fact]
        public void TheServersWorldEventsMoveHideKillHealAndTeleportTheObjectsAndTheShip()
        {
            ToCharacterScreen();
            // The mine is owned by "ref-pilot" and is added before PlayCharacter, so it is spawned
            // with the world.
            Servers.Objects.Add(new Servers.WorldObject { World = "B1", Id = "mine", Type = ItemType.bot, Position = new[] { 300f, 0f, 0f }, Size = 30f,
                Components = new[] { Servers.Component("MiningStation", ("owned_player_id", "ref-pilot")) } });
            var ship = PlayCharacter();
            var bot = Object(ItemType.bot, "bot-B1");
            var wing = Object(ItemType.player, "wing-B1");
            var station = Object(ItemType.station, "station-B1");
            Object(ItemType.bot, "mine");
            var raised = new System.Collections.Generic.List<string>();
            // The handlers record each raised event in order for the check further down.
            Nebula.Events.ModelChanged += (id, type, model) => raised.Add("model " + id + " " + model);
            Nebula.Events.UnderConstructChanged += (id, type, construct) => raised.Add("construct " + id + " " + construct);
            Nebula.Events.PlayerInventoryUpdated += () => raised.Add("inventory");
            Nebula.Events.CombatStatsUpdated += () => raised.Add("stats " + GameData.instance.stats.maxHealth);

            Generic(CustomEventCode.SetPosition, ship.Id, ItemType.player, Data((ParameterCode.Position, new[] { 10f, 0f, 0f })));
            Frames(1);
            Assert.Equal(new Vector3(10f, 0f, 0f), ship.View.transform.position);
            // JumpToPosition, hiding the bot and its sub-zone update are pushed together and
            // applied within one frame.
            Generic(CustomEventCode.JumpToPosition, ship.Id, ItemType.player, Data((ParameterCode.Position, new[] { 20f, 0f, 0f })));
            Generic(CustomEventCode.Activator, bot.Id, ItemType.bot, Data((ParameterCode.Activate, false)));
            Generic(CustomEventCode.SubZoneUpdated, bot.Id, ItemType.bot, 1001);
            Frames(1);
            Assert.Equal(new Vector3(20f, 0f, 0f), ship.View.transform.position);
            Assert.False(bot.View.activeSelf);
            Assert.Equal(1001, bot.subZone);
            Generic(CustomEventCode.Activator, bot.Id, ItemType.bot, Data((ParameterCode.Activate, true)));
            Frames(1);
            Assert.True(bot.View.activeSelf);
            Generic(CustomEventCode.WasKilled, bot.Id, ItemType.bot, null);
            Frames(1);
            Assert.False(bot.View.activeSelf);
            Generic(CustomEventCode.Resurrect, bot.Id, ItemType.bot, null);
            Frames(1);
            Assert.True(bot.View.activeSelf);

            // TeleportationJump with return code 0 targets "mine", and the ship is expected at the
            // mine's position, (300, 0, 0).
            Generic(CustomEventCode.TeleportationJump, ship.Id, ItemType.player, Data((ParameterCode.ReturnCode, 0), (ParameterCode.PersistentEntityId, "mine")));
            Generic(CustomEventCode.DamageDron, wing.Id, ItemType.player, new ExitGames.Client.Photon.Hashtable { { "target_id", bot.Id }, { "target_type", (byte)ItemType.bot }, { "damage", 30f } });
            Generic(CustomEventCode.HealDron, wing.Id, ItemType.player, new ExitGames.Client.Photon.Hashtable { { "target_id", wing.Id }, { "target_type", (byte)ItemType.player }, { "heal", 40f } });
            var heal = new ExitGames.Client.Photon.Hashtable { { "heal_id", 5 }, { "skill_id", 0x40E }, { "target_id", wing.Id }, { "target_type", (byte)ItemType.player }, { "heal", 10f } };
            // The same heal, with heal_id 5, is pushed twice.
            Servers.Game.Push(Servers.ObjectEvent(GameServerEventCode.Heal, ship.Id, (byte)ItemType.player, heal));
            Servers.Game.Push(Servers.ObjectEvent(GameServerEventCode.Heal, ship.Id, (byte)ItemType.player, heal));
            Frames(1);
            Assert.Equal(new Vector3(300f, 0f, 0f), ship.View.transform.position);
            Assert.Equal("30.0", LastNumberOver(bot).text);
            Assert.Equal(850f, wing.damagable.health);

            Generic(CustomEventCode.UpdateCombatStats, ship.Id, ItemType.player, new ExitGames.Client.Photon.Hashtable { { "max_health", 1200f } });
            // Checks the station's model before ModelUpdated replaces it.
            Assert.Equal("StationB(Clone)", station.Component.Model.name);
            Generic(CustomEventCode.ModelUpdated, station.Id, ItemType.station, "Prefabs/Models/Station");
            Generic(CustomEventCode.UnderConstructUpdated, bot.Id, ItemType.bot, true);
            Servers.Game.Push(new ExitGames.Client.Photon.EventData { Code = (byte)GameServerEventCode.InventoryUpdated,
                Parameters = new ExitGames.Client.Photon.ParameterDictionary { { (byte)ParameterCode.Data, new ExitGames.Client.Photon.Hashtable() } } });
            // Sets the ship's control property to 2, which the player component is expected to
            // report as its control state.
            Servers.Game.Push(new ExitGames.Client.Photon.EventData { Code = (byte)GameServerEventCode.ItemProperties, Parameters = new ExitGames.Client.Photon.ParameterDictionary {
                { (byte)ParameterCode.PersistentEntityId, ship.Id }, { (byte)ParameterCode.ItemType, (byte)ItemType.player },
                { (byte)ParameterCode.Data, new ExitGames.Client.Photon.Hashtable { { (byte)PS.Control, (byte)2 } } } } });
            Generic(CustomEventCode.ReceiveExp, ship.Id, ItemType.player, Data((ParameterCode.ExpCount, 50)));
            Frames(1);
            // The events are expected in push order: stats with the new max health of 1200, the
            // model path, the construct flag and the inventory.
            Assert.Equal(new[] { "stats 1200", "model station-B1 Prefabs/Models/Station", "construct bot-B1 True", "inventory" }, raised);
            // Skip(1) drops the view's own transform, because GetComponentsInChildren includes the
            // root, which leaves only the new model.
            Assert.Equal(new[] { "Station(Clone)" }, station.View.GetComponentsInChildren<Transform>().Skip(1).Select(t => t.name));
            Assert.Equal((PlayerState)2, G.PlayerComponent.controlState);
            string exp = MainCanvas.Get.logView.formatter.FormatExp(50);
            Assert.Contains(MainCanvas.Get.logView.GetComponentsInChildren<Text>(), t => t.text == exp);
        }

        [Fact]
        public void AWorldsRaceChangeAnnouncesTheZoneAndBothRacesWithTheSound()
        {
            EnterWorld();
            // The message names the zone and reads from the Race value to the LastRace value; the
            // lookup includes inactive objects.
            Generic(CustomEventCode.UpdateWorldRace, "E1", ItemType.player, Data((ParameterCode.PersistentEntityId, "E1"),
                (ParameterCode.Race, (byte)Common.Race.Criptizoids), (ParameterCode.LastRace, (byte)Common.Race.Borguzands)));
            Until(() => MainCanvas.Get.GetComponentsInChildren<EventMessages>(true).Length > 0);
            Assert.Equal("Cript Nest passed from <color=lightblue>Criptizoids</color> to <color=red>Borguzands</color>",
                MainCanvas.Get.GetComponentsInChildren<EventMessages>(true).Last().GetComponentInChildren<Text>(true).text);
            Assert.Equal("Notification", Find<AudioControloller>().uiSource.clip.name);
        }

        [Fact]
        public void TheActionDistanceAndTheActionsFollowTheTargetsKindRaceAndOwner()
        {
            EnterWorld();
            // Target builds a local item "t" of size 20 from the given components, without the
            // server spawning it.
            Item Target(ItemType type, params ExitGames.Client.Photon.Hashtable[] components) => new Item("t", (byte)type, G.Game, "t", components, 20f, 0);
            ExitGames.Client.Photon.Hashtable Race(Race race) => Servers.Component("RACE", ("race", CommonUtils.RaceName(race)));
            ExitGames.Client.Photon.Hashtable Bot(string subType) => Servers.Component("BOT", ("sub_type", subType));
            // Each case pairs a target with its expected action distance and action count; for
            // example, a mining station owned by "ref-pilot" offers one action, and another
            // owner's offers none.
            var cases = new (Item target, float distance, int actions)[]
            {
                (Target(ItemType.asteroid), 70f, 1),
                (Target(ItemType.item), 70f, 1),
                (Target(ItemType.wreck), 70f, 1),
                (Target(ItemType.teleport), float.MaxValue, 3),
                (Target(ItemType.station), 20f, 1),
                (Target(ItemType.player, Race(Common.Race.Borguzands)), float.MaxValue, 1),
                (Target(ItemType.player, Race(Common.Race.Humans)), 0f, 1),
                (Target(ItemType.player), 0f, 1),
                (Target(ItemType.bot, Servers.Component("MAIN_OTPOST"), Race(Common.Race.Borguzands)), 320f, 1),
                (Target(ItemType.bot, Servers.Component("MAIN_OTPOST"), Race(Common.Race.Humans)), 0f, 0),
                (Target(ItemType.bot, Servers.Component("OUTPOST"), Race(Common.Race.Borguzands)), 320f, 1),
                (Target(ItemType.bot, Servers.Component("PLANET_OBJECT")), 320f, 1),
                (Target(ItemType.bot, Servers.Component("MiningStation", ("owned_player_id", "ref-pilot"))), 320f, 1),
                (Target(ItemType.bot, Servers.Component("MiningStation", ("owned_player_id", "ref-other"))), 320f, 0),
                (Target(ItemType.bot, Bot("PvpStoreStation")), 320f, 1),
                (Target(ItemType.bot, Bot("BOT")), 0f, 0),
            };
            Assert.All(cases, c => Assert.Equal((c.distance, c.actions), (ContextMenuButton.GetActionDistance(c.target), ContextMenuButton.GetActionCount(c.target))));
        }

        [Theory]
        [InlineData(Race.Borguzands, Workshop.B_GroundEngineer, "B1")]
        [InlineData(Race.Criptizoids, Workshop.C_WaveLaser, "E1")]
        public void TheServerSpawnsTheWorldsObjectsWithTheirData(Race race, Workshop workshop, string world)
        {
            // Each race starts in its own world; the server spawns that world's bot at (0, 0, 500)
            // with 400 health, a 150-sized station and a wing of the pilot's race, and nothing
            // from H1.
            EnterWorld(race: race, workshop: workshop);
            var bot = (NpcItem)Object(ItemType.bot, "bot-" + world);
            Assert.Equal(BotItemSubType.BOT, bot.SubType);
            Assert.Equal(new Vector3(0, 0, 500), bot.View.transform.position);
            Assert.Equal(400f, bot.damagable.health);
            var station = Object(ItemType.station, "station-" + world);
            Assert.Equal(150f, station.size);
            Assert.Equal(race, station.Race);
            Assert.Equal(race, Assert.IsType<ForeignPlayerItem>(Object(ItemType.player, "wing-" + world)).Race);
            Assert.False(G.Game.HasItem((byte)ItemType.bot, "bot-H1"));
        }
    }
}
