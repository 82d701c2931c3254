/*
 * Drives the game client through its map and help panels and checks what they show. Each test
 * first enters the world through the shared base class. It then scripts the fake servers: it sets
 * the world owners, spawns objects and pushes group or position events. After that it opens the
 * map by the HUD button (portrait) or the M key and taps stars or markers at their screen
 * positions. It reads the outcome from panel fields, the labels in Host.Drawn and the requests the
 * fake game server received.
 */
using System.Linq;
using Common;
using ExitGames.Client.Photon;
using Game.Space;
using Nebula.Example;
using Nebula.Mmo.Games;
using Nebula.Mmo.Games.Strategies.Events;
using Nebula.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Nebula.Tests
{
    public class MapTests : HostTest
    {
        /// <summary>
        /// Resolves the canvas view of the panel type and returns the first component of T among
        /// its children; if GetView yields null the result is null rather than an exception.
        /// </summary>
        private static T Panel<T>(CanvasPanelType type) where T : Component => MainCanvas.Get.GetView(type)?.GetComponentInChildren<T>();

        /// <summary>
        /// Looked up by name on each use, so it is only valid while the map scene holds an object
        /// called MapCamera.
        /// </summary>
        private static Camera MapCamera => GameObject.Find("MapCamera").GetComponent<Camera>();

        /// <summary>Opens the map from the HUD's map button (portrait) or the M key and waits for its panel.</summary>
        private static MapView OpenMap(bool byButton)
        {
            // In portrait the HUD toggle is clicked before the map button, so the actions holding
            // that button are reached first; the landscape path needs no HUD and uses the M key.
            if (byButton)
            {
                Host.Click(MainCanvas.Get.hud.toggle.gameObject);
                Host.Click(MainCanvas.Get.hud.actions.mapButton.gameObject);
            }
            else
            {
                Host.TapKey(KeyCode.M);
            }
            // Waits for both conditions, because the map panel can exist while the wait panel is
            // still up, and reading labels then would see an unloaded map.
            Until(() => MainCanvas.Get.Exists(CanvasPanelType.MapView) && !MainCanvas.Get.Exists(CanvasPanelType.WaitView));
            return Panel<MapView>(CanvasPanelType.MapView);
        }

        /// <summary>Switches the map to the galaxy, lets its camera settle and taps the system's star.</summary>
        private static void TapStar(MapView map, string world)
        {
            // Clicks the world toggle only when it is off, since a second click would switch back
            // to the system map; the 30 frames let the galaxy camera settle before the star is
            // projected.
            if (!map.worldToggle.isOn)
            {
                Host.Click(map.worldToggle.gameObject);
                Frames(30);
            }
            // Single fails the test when no star view, or more than one, belongs to the world.
            var star = Object.FindObjectsOfType<StarSystemView>().Single(view => view.world == world);
            // The star's world position is projected through the map camera so the tap lands on it
            // on screen.
            Host.Tap(MapCamera.WorldToScreenPoint(star.transform.position));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void TheGalaxyMapDescribesATappedSystemAndAJumpEntersIt(bool portrait)
        {
            // Before any tap the map describes the current system, warns that the pilot is already
            // there and hides the jump button.
            EnterWorld(portrait);
            var map = OpenMap(portrait);
            Assert.Equal("System: Borguz Prime", map.systemNameLabel.text);
            Assert.Equal("You are in this system", map.jumpWarningLabel.text);
            Assert.False(map.jumpButton.gameObject.activeSelf);

            // H1 is an enemy system next to the current one: the jump stays possible, but the
            // warning names the neighbour rule, and the description panel repeats name and owners.
            TapStar(map, "H1");
            Assert.Equal("System: Solar Gate", map.systemNameLabel.text);
            Assert.Equal("Held by: Humans", map.currentRaceLabel.text);
            Assert.Equal("Under attack: NO", map.underAttackLabel.text);
            Assert.Equal("An enemy system: only one next to yours can be reached", map.jumpWarningLabel.text);
            var description = Find<SystemDescPanel>();
            Assert.Equal("Solar Gate", description.systemName.text);
            Assert.Equal("Owners: Humans", description.systemOwners.text);

            // The jump closes the map and switches the strategy to changing world at once; the
            // description panel is gone one frame later.
            Host.Click(map.jumpButton.gameObject);
            Assert.False(MapController.MapExist());
            Assert.Equal(GameState.NebulaGameChangingWorld, G.Game.CurrentStrategy);
            Frames(1);
            Assert.Null(Find<SystemDescPanel>());
            // Only after the H1 level and the player's character exist is the sent request
            // checked: exactly one ExecAction with action ChangeWorld and the single parameter H1.
            Until(() => Application.loadedLevelName == "H1" && G.PlayerItem != null && G.PlayerItem.character != null);
            var jump = Servers.Game.Received.Single(r => r.OperationCode == (byte)GameOperationCode.ExecAction && (string)r.Parameters[(byte)ParameterCode.Action] == "ChangeWorld");
            Assert.Equal(new object[] { "H1" }, jump.Parameters[(byte)ParameterCode.Parameters]);
            Assert.Equal("H1", GameData.instance.World.Name);
            Assert.Equal(GameState.NebulaGameWorldEntered, G.Game.CurrentStrategy);
        }

        /// <summary>
        /// A Borguzand pilot in B1 (a neighbour of H1 only): jumps go to systems of the pilot's race while
        /// the current one is the race's too, else only to a neighbour; never into the current system.
        /// </summary>
        [Theory]
        [InlineData("B1", Race.Borguzands, Race.Criptizoids, false, "You are in this system")]
        [InlineData("E1", Race.Borguzands, Race.Criptizoids, false, "An enemy system: only one next to yours can be reached")]
        [InlineData("E1", Race.Borguzands, Race.Borguzands, true, "A system of your race")]
        [InlineData("E1", Race.Humans, Race.Borguzands, false, "An enemy system: only one next to yours can be reached")]
        [InlineData("H1", Race.Humans, Race.Criptizoids, true, "An enemy system: only one next to yours can be reached")]
        public void JumpsGoToSystemsOfThePilotsRaceOrNextToTheCurrentOne(string target, Race b1Owner, Race e1Owner, bool allowed, string warning)
        {
            EnterWorld();
            // World table keyed by id, each entry with the fake server's start race and the owner
            // chosen for the case; H1 stays human in every case.
            var worlds = new Hashtable();
            foreach (var (id, owner) in new[] { ("H1", Race.Humans), ("B1", b1Owner), ("E1", e1Owner) })
            {
                worlds[id] = new Hashtable { { "id", id }, { "start_race", (byte)Servers.Worlds[id] }, { "current_race", (byte)owner } };
            }
            // The GetWorlds reply carries this table, so the map's jump rules run on these owners
            // instead of the defaults.
            Servers.Game.Answer((byte)GameOperationCode.GetWorlds, request => Servers.Reply(request, 123, worlds));
            var map = OpenMap(false);
            TapStar(map, target);
            // Traced cases: E1 and B1 both Borguzand gives a jump and a green "A system of your
            // race"; H1 is human but B1's neighbour, so the jump is allowed, and the label still
            // shows the enemy text, coloured green because allowed decides the colour.
            Assert.Equal(allowed, map.jumpButton.gameObject.activeSelf);
            Assert.Equal(warning, map.jumpWarningLabel.text);
            Assert.Equal(allowed ? Color.green : Color.red, map.jumpWarningLabel.color);
        }

        /// <summary>
        /// The system map marks what the server spawned: the ship, the pilots (of the race, enemies,
        /// group members with their login), the station and the teleports (inner, outer); a tap
        /// shows where a marker's object is, and a tap on a teleport asks to warp and sends the jump.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void TheSystemMapMarksTheShipPilotsStationAndTeleportsAndATapOnATeleportWarps(bool portrait)
        {
            var ship = EnterWorld(portrait);
            // Two human pilots and a teleport into sub-zone 1002, all spawned in B1 at (200, 0, 0)
            // and also registered in the fake server's object list.
            foreach (var (id, type, component) in new[] { ("raider", ItemType.player, Servers.Component("bot_character", ("login", "raider"), ("race", "Humans"))),
                ("mate", ItemType.player, Servers.Component("bot_character", ("login", "mate"), ("race", "Humans"))), ("gate", ItemType.teleport, Servers.Component("SUB_ZONE", ("subzone_id", 1002))) })
            {
                var o = new Servers.WorldObject { World = "B1", Id = id, Type = type, Position = new[] { 200f, 0f, 0f }, Size = 5f, Components = new[] { component } };
                Servers.Objects.Add(o);
                Servers.Spawn(o);
            }
            // The group has the pilot (gameRefID ref-pilot, login pilot) as leader and mate, whose
            // gameRefID equals the spawned mate's id.
            var members = new Hashtable { { "id-Ara", new Hashtable { { "gameRefID", "ref-pilot" }, { "login", "pilot" } } }, { "id-Ma", new Hashtable { { "gameRefID", "mate" }, { "login", "mate" } } } };
            Servers.SelectCharacter.Push(new EventData { Code = (byte)GameEventCodes.GroupUpdate, Parameters = new ParameterDictionary {
                { (byte)ParameterKey.GroupID, new Hashtable { { "id", "gr1" }, { "leader", "id-Ara" }, { "opened", false }, { "members", members } } } } });
            // Places ref-pilot at (-120, 0, 40); that same position is later expected as the
            // ship's coordinates.
            Servers.Game.Push(new EventData { Code = (byte)GameServerEventCode.Generic, Parameters = new ParameterDictionary { { (byte)ParameterCode.SubCode, (byte)CustomEventCode.SetPosition },
                { (byte)ParameterCode.PersistentEntityId, "ref-pilot" }, { (byte)ParameterCode.Data, new Hashtable { { (byte)ParameterCode.Position, new[] { -120f, 0f, 40f } } } } } });
            // The map is opened only after the teleport item and both group members have arrived,
            // so every marker is drawn.
            Until(() => G.Game.HasItem((byte)ItemType.teleport, "gate") && GameData.instance.group.members.Count == 2);
            var map = OpenMap(portrait);
            Frames(2);
            var labels = Host.Drawn.Select(control => control.text).ToList();
            // Each coloured label must be drawn exactly once; mate has two labels, a green one and
            // a lightblue one.
            foreach (var label in new[] { "green>Ara", "yellow>wing", "red>raider", "green>mate", "lightblue>mate", "purple>Station", "white>Teleport: BW-11", "orange>Teleport: Cript Nest" })
            {
                Assert.Single(labels, "<color=" + label + "</color>");
            }
            // Coordinates in AU are drawn only after a marker is tapped.
            Assert.DoesNotContain(labels, label => label.Contains("AU"));

            var markers = Object.FindObjectsOfType<LocalMapItem>();
            // Finds the marker by its item id and taps its projected screen point; Single fails on
            // a missing or repeated id.
            LocalMapItem Tap(string id)
            {
                var marker = markers.Single(m => m.item.Id == id);
                Host.Tap(MapCamera.WorldToScreenPoint(marker.transform.position));
                return marker;
            }
            // Selecting the station shows its coordinates in its colour; tapping the ship then
            // deselects it and shows the ship's position set above.
            var station = Tap("station-B1");
            Assert.True(station.selected);
            Assert.Contains(Host.Drawn, control => control.text == "<color=purple>[0,0,-400 AU]</color>");
            Tap(ship.Id);
            Assert.False(station.selected);
            Assert.Contains(Host.Drawn, control => control.text == "<color=green>[-120,0,40 AU]</color>");

            // A teleport tap opens a confirmation box instead of jumping; OK sends
            // RequestTeleportJump with the teleport's id and closes the map.
            Tap("teleport-B1");
            Until(() => MainCanvas.Get.Exists(CanvasPanelType.MessageBox));
            var box = Panel<MessageBoxView>(CanvasPanelType.MessageBox);
            Assert.Equal("Warp to Teleport: BW-11?", box.contentText.text);
            Host.Click(box.okButton.gameObject);
            var jump = Servers.Game.Received.Last(r => r.OperationCode == (byte)GameOperationCode.ExecAction);
            Assert.Equal("RequestTeleportJump", jump.Parameters[(byte)ParameterCode.Action]);
            Assert.Equal(new object[] { "teleport-B1" }, jump.Parameters[(byte)ParameterCode.Parameters]);
            Assert.False(MapController.MapExist());
            // One frame after closing, no label with the pilot's name is drawn any more.
            Frames(1);
            Assert.DoesNotContain(Host.Drawn, control => control.text.Contains("Ara"));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void TheHelpListsItsSectionsAndOpensASectionAndASubSection(bool portrait)
        {
            EnterWorld(portrait);
            // The help button lives in the HUD actions, so the toggle is clicked first, as in
            // OpenMap.
            Host.Click(MainCanvas.Get.hud.toggle.gameObject);
            Host.Click(MainCanvas.Get.hud.actions.helpButton.gameObject);
            Frames(1);
            var help = Panel<HelpViewBase>(CanvasPanelType.Help);
            var sections = help.GetComponentsInChildren<HelpSectionView>();
            Assert.Equal(new[] { "Your ship", "The map" }, sections.Select(s => s.sectionTitleText.text));

            // Opening the second section shows its text in the panel's shared section field and
            // exposes its Jumps sub-section toggle.
            Host.Click(sections[1].sectionToggle.gameObject);
            Assert.Equal("The map shows your system and the galaxy; M opens it.", help.sectionText.text);
            var jumps = sections[1].GetComponentInChildren<HelpSubSectionToggle>();
            Assert.Equal("Jumps", jumps.titleText.text);
            Host.Click(jumps.gameObject);
            const string text = "Jump to systems of your race or next to yours.";
            // Portrait shows a sub-section in its own panel; landscape shows it in a field of
            // HelpView, hence the cast.
            if (portrait)
            {
                Assert.Equal(text, Panel<HelpSubSectionViewPortrait>(CanvasPanelType.HelpSubSectionViewPortrait).contentText.text);
            }
            else
            {
                Assert.Equal(text, ((HelpView)help).subsectionText.text);
            }
            Host.Click(help.closeButton.gameObject);
            Assert.False(MainCanvas.Get.Exists(CanvasPanelType.Help));
        }
    }
}
