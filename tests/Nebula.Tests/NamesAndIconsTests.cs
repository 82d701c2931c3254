/*
 * Checks how items and world objects get their names, icons and agro colours from the game data
 * tables and strings. The helpers build the same Hashtables the server sends: inventory info for
 * stacks, and type bytes with component tables for world objects. These go through the inventory
 * factory or the Item constructor, and the results are read back through the NRes resolvers. The
 * second class repeats some checks inside a running world, on markers, the target panel and the
 * object list. It uses the fake servers for this.
 */
using System.Linq;
using System.Xml.Linq;
using Client.UIC.Implementation;
using Common;
using ExitGames.Client.Photon;
using Nebula.Client.Inventory;
using Nebula.Client.Res;
using Nebula.Mmo.Items;
using Nebula.Resources;
using Nebula.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Nebula.Tests.NamesAndIconsTests;

namespace Nebula.Tests
{
    /// <summary>The name, icon and colour rules of items and world objects, over the game data tables and strings.</summary>
    public class NamesAndIconsTests : HostTest
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets an NRes component, through
        /// which NRes.Get reaches the string and sprite resolvers.
        /// </summary>
        public NamesAndIconsTests()
        {
            new GameObject("NRes").AddComponent<NRes>();
        }

        /// <summary>An inventory stack as the server describes it.</summary>
        private static ClientInventoryItem Stack(InventoryObjectType type, string id, ObjectColor color = ObjectColor.NONE, params (string, object)[] fields)
        {
            // Type, id and colour go in as bytes; extra fields are added after them and overwrite
            // a key of the same name; the result is wrapped as a stack of count 1.
            var info = new Hashtable { { "type", (byte)type }, { "id", id }, { "color", (byte)color } };
            foreach (var (key, value) in fields) info[key] = value;
            return InventoryObjectInfoFactory.GetItem(new Hashtable { { "info", info }, { "count", 1 } });
        }

        /// <summary>
        /// An unresolvable item yields an empty string, as the last block of the first test
        /// expects.
        /// </summary>
        private static string Name(ClientInventoryItem item) => NRes.Get.strings.inventoryItemNameResolver.Resolve(item);

        /// <summary>A world object as the game server sends it: its type byte and component tables ("id" and fields).</summary>
        internal static Item WorldObject(ItemType type, params Hashtable[] components) => WorldObject((byte)type, components);

        /// <summary>
        /// Every object has id "obj" and server name "server name", which is the name expected
        /// whenever no resolver rule applies.
        /// </summary>
        internal static Item WorldObject(byte type, params Hashtable[] components) => new Item("obj", type, null, "server name", components, 1f, 0);

        /// <summary>
        /// Builds a component table with its "id" key; a field named "id" would replace it.
        /// </summary>
        internal static Hashtable Component(string id, params (string, object)[] fields)
        {
            var table = new Hashtable { { "id", id } };
            foreach (var (key, value) in fields) table[key] = value;
            return table;
        }

        /// <summary>
        /// The "bot" component whose sub_type picks the bot kind, e.g. TURRET or PLANET.
        /// </summary>
        internal static Hashtable Bot(string subType) => Component("bot", ("sub_type", subType));

        /// <summary>The race as the server sends it, a byte 0-2.</summary>
        internal static Hashtable Raceable(Race race) => Component("RACE", ("race", (byte)race));

        [Fact]
        public void InventoryItemsAreNamedByTheirTableEntryColourSetAndRaceAndUnknownIdsGiveNoName()
        {
            // A module stack from its workshop, slot, colour and optional set; the set defaults to
            // empty.
            ClientInventoryItem Module(Workshop workshop, ShipModelSlotType slot, ObjectColor color, string set = "") =>
                Stack(InventoryObjectType.Module, "m", color, ("workshop", (byte)workshop), ("slot", (byte)slot), ("set", set));
            Assert.Equal("Blue core block", Name(Module(Workshop.H_Star, ShipModelSlotType.CORE, ObjectColor.BLUE)));
            Assert.Equal("Green armour plate", Name(Module(Workshop.B_GroundEngineer, ShipModelSlotType.OUTER, ObjectColor.GREEN)));
            // With a set the name comes from the set entry (SET01 gives "Guardian") instead of the
            // colour and slot.
            Assert.Equal("gland: \"Guardian\"", Name(Module(Workshop.C_WaveLaser, ShipModelSlotType.O1, ObjectColor.GREEN, "SET01")));
            InventoryItemNameResolver names = NRes.Get.strings.inventoryItemNameResolver;
            // PvP store names depend only on race and slot or weapon; Race.NONE yields "Unknown "
            // with a trailing space.
            Assert.Equal("Unknown thruster", names.PvpStoreModuleName(Race.Borguzands, ShipModelSlotType.EDGE));
            Assert.Equal(new[] { "Unknown Laser cannon", "Unknown Plasma gun", "Unknown Wave emitter", "Unknown " },
                new[] { Race.Humans, Race.Borguzands, Race.Criptizoids, Race.NONE }.Select(names.PvpStoreWeaponName));

            Assert.Equal("Iron ore", Name(Stack(InventoryObjectType.Material, "CM0001")));
            Assert.Equal("Argon", Name(Stack(InventoryObjectType.NebulaElement, "NE01")));
            Assert.Equal("FMJ bomb", Name(Stack(InventoryObjectType.CONSUMABLE_BOMB_FMJ, "BOMB_FMJ")));
            // Weapon names come from the template's weapon kind with a colour word; NONE colour
            // gives "Plain".
            Assert.Equal("Blue Plasma gun", Name(Stack(InventoryObjectType.Weapon, "w", ObjectColor.BLUE, ("template", "WP0008"))));
            Assert.Equal("Plain Laser cannon", Name(Stack(InventoryObjectType.Weapon, "w", fields: ("template", "WP0001"))));
            Assert.Equal("Orange Wave emitter", Name(Stack(InventoryObjectType.Weapon, "w", ObjectColor.ORANGE, ("template", "WP0012"))));

            // Typed as (string, object) so it can be passed among the params fields.
            var starScheme = ("workshop", (object)(byte)Workshop.H_Star);
            // A yellow scheme with SET01 keeps the colour name, while a green one with SET02 gets
            // the set's name.
            Assert.Equal("Yellow scheme", Name(Stack(InventoryObjectType.Scheme, "s", ObjectColor.YELLOW, starScheme, ("set", "SET01"))));
            Assert.Equal("Green scheme", Name(Stack(InventoryObjectType.Scheme, "s", ObjectColor.GREEN, starScheme)));
            Assert.Equal("Set scheme: \"Hunter\"", Name(Stack(InventoryObjectType.Scheme, "s", ObjectColor.GREEN, starScheme, ("set", "SET02"))));

            // Unknown ids in every table give an empty name; so do a blue H_Ion scheme, a module
            // of an unknown set and a fuel stack.
            Assert.All(new[]
            {
                Stack(InventoryObjectType.Material, "CM9999"),
                Stack(InventoryObjectType.NebulaElement, "NE99"),
                Stack(InventoryObjectType.Weapon, "w", fields: ("template", "WP9999")),
                Stack(InventoryObjectType.Scheme, "s", ObjectColor.GREEN, starScheme, ("set", "SET99")),
                Stack(InventoryObjectType.Scheme, "s", ObjectColor.BLUE, ("workshop", (byte)Workshop.H_Ion)),
                Module(Workshop.C_WaveLaser, ShipModelSlotType.O1, ObjectColor.GREEN, "SET99"),
                Stack(InventoryObjectType.Fuel, "fuel"),
            }, item => Assert.Equal(string.Empty, Name(item)));
        }

        [Fact]
        public void WorldObjectsShowTheirMapNamesAndTeleportsTheirCodeOrTargetZone()
        {
            Assert.Equal("Iron asteroid", WorldObject(ItemType.asteroid, Component("asteroid", ("data_id", "AST01"))).Name);
            Assert.Equal("pilot", WorldObject(ItemType.player, Component("bot_character", ("login", "pilot"))).Name);
            Assert.Equal("Container", WorldObject(ItemType.item).Name);
            Assert.Equal("Container", WorldObject(ItemType.wreck).Name);
            Assert.Equal(NRes.Get.strings.Get("station"), WorldObject(ItemType.station).Name);
            // Planet bots are named from the Planet component's planet_type.
            Assert.Equal("Planet", WorldObject(ItemType.bot, Bot("PLANET"), Component("Planet", ("planet_type", "PLANET"))).Name);
            Assert.Equal("Nebula", WorldObject(ItemType.bot, Bot("PLANET"), Component("Planet", ("planet_type", "NEBULA"))).Name);
            Assert.Equal("Asteroid field", WorldObject(ItemType.bot, Bot("PLANET"), Component("Planet", ("planet_type", "ASTEROIDS"))).Name);
            Assert.Equal("PvP store", WorldObject(ItemType.bot, Bot("PVPSTORE")).Name);
            // Objects whose name does not resolve keep the name the server gave them.
            Assert.Equal("server name", WorldObject(ItemType.asteroid, Component("asteroid", ("data_id", "AST99"))).Name);
            Assert.Equal("server name", WorldObject(ItemType.bot, Component("bot")).Name);

            // Forts, turrets, drills and pilots are named for their race, pilots also for their fraction.
            string Named(string subType, Race race) => WorldObject(ItemType.bot, Bot(subType), Raceable(race)).Name;
            Assert.Equal("Human turret", Named("TURRET", Race.Humans));
            Assert.Equal("Borguzand fort", Named("OUTPOST", Race.Borguzands));
            Assert.Equal("Criptizoid outpost", Named("MAIN_OUTPOST", Race.Criptizoids));
            Assert.Equal("Borguzand drill", Named("DRILL", Race.Borguzands));
            // Without a race the name falls back to the server's name.
            Assert.Equal("server name", Named("TURRET", Race.NONE));
            // A pilot bot with race and fraction, the fraction sent as its enum name.
            string Pilot(Race race, FractionType fraction) =>
                WorldObject(ItemType.bot, Bot("BOT"), Raceable(race), Component("bot_character", ("fraction", fraction.ToString()))).Name;
            Assert.Equal("Human pirate", Pilot(Race.Humans, FractionType.VK));
            Assert.Equal("Human security", Pilot(Race.Humans, FractionType.WANTED));
            Assert.Equal("Borguzand security", Pilot(Race.Borguzands, FractionType.MILITARI));
            Assert.Equal("Criptizoid security", Pilot(Race.Criptizoids, FractionType.CLERGY));
            // CLERGY names Criptizoid security but leaves a human pilot unresolved.
            Assert.Equal("server name", Pilot(Race.Humans, FractionType.CLERGY));

            Item Teleport(int subZone) => WorldObject(ItemType.teleport, Component("SUB_ZONE", ("subzone_id", subZone)));
            // The world name is shared state read by the teleport name; the finally restores null
            // so other tests do not see a changed world.
            var world = GameData.instance.World;
            try
            {
                // Sub-zone 5 is named from the current world: "H12" gives "HW-125", "E1" gives
                // "CW-15", an empty world name gives "NW-5".
                var codes = new[] { ("H12", "Teleport: HW-125"), ("B3", "Teleport: BW-35"), ("E1", "Teleport: CW-15"), ("", "Teleport: NW-5") };
                Assert.All(codes, c => { world.SetName(c.Item1); Assert.Equal(c.Item2, Teleport(5).Name); });
                // Sub-zones 1001 and 1002 name the target system instead of a code.
                Assert.Equal("Teleport: Borguz Prime", Teleport(1001).Name);
                Assert.Equal("Teleport: Cript Nest", Teleport(1002).Name);
                Assert.Equal("Teleport", WorldObject(ItemType.teleport).Name);
            }
            finally
            {
                world.SetName(null);
            }
        }

        [Fact]
        public void WorldObjectIconsFollowTheirTypeAndRaceAndAnUnknownOneIsTransparent()
        {
            // Compares sprites by name, since uiIcon is a sprite.
            string Icon(Item item) => item.uiIcon.name;
            Assert.Equal("asteroid", Icon(WorldObject(ItemType.asteroid)));
            Assert.Equal("player", Icon(WorldObject(ItemType.player)));
            Assert.Equal("misc", Icon(WorldObject(ItemType.item)));
            Assert.Equal("misc", Icon(WorldObject(ItemType.wreck)));
            Assert.Equal("station", Icon(WorldObject(ItemType.station)));
            // Sub-zone 1000 gets the inner teleport icon, 1001 the plain one.
            Assert.Equal("teleport_inner", Icon(WorldObject(ItemType.teleport, Component("SUB_ZONE", ("subzone_id", 1000)))));
            Assert.Equal("teleport", Icon(WorldObject(ItemType.teleport, Component("SUB_ZONE", ("subzone_id", 1001)))));
            var bots = new[] { ("MAIN_OUTPOST", "outpost"), ("OUTPOST", "fortification"), ("BOT", "bot_enemy"), ("TURRET", "turret"), ("PLANET", "planet"), ("DRILL", "drill"), ("PVPSTORE", "planet") };
            Assert.All(bots, b => Assert.Equal(b.Item2, Icon(WorldObject(ItemType.bot, Bot(b.Item1)))));

            var resolver = NRes.Get.sprites.uiIconResolver;
            Assert.True(resolver.Resolvable(WorldObject(ItemType.station)));
            // A bot without sub_type and the BomberTarget type are not resolvable.
            Assert.False(resolver.Resolvable(WorldObject(ItemType.bot, Component("bot"))));
            Assert.False(resolver.Resolvable(WorldObject(ItemTypes.BomberTarget)));

            // Assert.Same expects the very sprite instance that Resources.Load returns for the
            // path.
            Sprite Art(string path) => UnityEngine.Resources.Load<Sprite>(path);
            Assert.Same(Art("ObjectIcons/Container"), WorldObject(ItemType.wreck).descriptionIcon);
            Assert.Same(Art("ObjectIcons/Asteroid"), WorldObject(ItemType.asteroid).descriptionIcon);
            Assert.Same(Art("ObjectIcons/Planet"), WorldObject(ItemType.bot, Bot("PVPSTORE")).descriptionIcon);
            // A station without a race component uses the Humans art.
            Assert.Same(Art("ObjectIcons/Humans/Station"), WorldObject(ItemType.station).descriptionIcon);
            Assert.Same(Art("Icons/transparent"), WorldObject(ItemType.player).descriptionIcon);
            Assert.Equal("RaceIcon2", NRes.Get.sprites.CharacterIconSprite(2).name);

            // Adds the race component, after the bot component when a sub-type is given.
            Sprite Raced(ItemType type, Race race, string subType = null) =>
                (subType == null ? WorldObject(type, Raceable(race)) : WorldObject(type, Bot(subType), Raceable(race))).descriptionIcon;
            Assert.Same(Art("ObjectIcons/Borguzands/Teleport"), Raced(ItemType.teleport, Race.Borguzands));
            Assert.Same(Art("ObjectIcons/Criptizids/Station"), Raced(ItemType.station, Race.Criptizoids));
            Assert.Same(Art("ObjectIcons/Humans/Outpost"), Raced(ItemType.bot, Race.Humans, "MAIN_OUTPOST"));
            Assert.Same(Art("ObjectIcons/Borguzands/Fortification"), Raced(ItemType.bot, Race.Borguzands, "OUTPOST"));
            Assert.Same(Art("ObjectIcons/Criptizids/Bot"), Raced(ItemType.bot, Race.Criptizoids, "BOT"));
            Assert.Same(Art("ObjectIcons/Humans/Turret"), Raced(ItemType.bot, Race.Humans, "TURRET"));
            Assert.Same(Art("Icons/Drills/Criptizoids"), Raced(ItemType.bot, Race.Criptizoids, "DRILL"));
            Assert.Same(Art("Icons/Races/Borguzands"), Raced(ItemType.player, Race.Borguzands));
            // A player or a bot with Race.NONE falls back to the transparent icon.
            Assert.Same(Art("Icons/transparent"), Raced(ItemType.player, Race.NONE));
            Assert.Same(Art("Icons/transparent"), Raced(ItemType.bot, Race.NONE, "TURRET"));
        }

        [Fact]
        public void ASkillsDescriptionKeyIsTheRaceLetterAndItsId()
        {
            // The id attribute is hex; the key is the race letter (H, B, C) followed by eight hex
            // digits, and Race.NONE has no letter.
            var skill = new ResSkillData(new sXElement(XElement.Parse("<skill id=\"0x000003FF\"/>")));
            SkillDescriptionResolver keys = NRes.Get.strings.skillDescriptionResolver;
            Assert.Equal(new[] { "H000003FF", "B000003FF", "C000003FF", "000003FF" },
                new[] { Race.Humans, Race.Borguzands, Race.Criptizoids, Race.NONE }.Select(r => keys.Resolve(r, skill)));
        }

        [Fact]
        public void TypeNamesAndAgroColoursFollowTheObjectKindAndItsSubZone()
        {
            // Builds a BaseSpaceObject view on a new GameObject, initialised with null and the
            // item, and reads its type name.
            string TypeName(Item item)
            {
                var view = new GameObject("View").AddComponent<BaseSpaceObject>();
                view.Initialize(null, item);
                return view.GetItemTypeName();
            }
            Assert.Equal("asteroid", TypeName(WorldObject(ItemType.asteroid)));
            Assert.Equal("misc", TypeName(WorldObject(ItemType.wreck)));
            Assert.Equal("bot_enemy", TypeName(WorldObject(ItemType.bot, Bot("BOT"))));
            Assert.Equal("turret", TypeName(WorldObject(ItemType.bot, Bot("TURRET"))));
            // A bot without sub_type gives an empty type name.
            Assert.Equal(string.Empty, TypeName(WorldObject(ItemType.bot, Component("bot"))));

            // BomberTarget and sub-zone 1000 get fixed RGB colours; sub-zone 999 is yellow and
            // sub-zone 5 white.
            Assert.Equal(new Color(248 / 255f, 223 / 255f, 38 / 255f), ItemUtils.AgroColor(WorldObject(ItemTypes.BomberTarget)));
            Assert.Equal(new Color(253 / 255f, 150 / 255f, 28 / 255f), ItemUtils.AgroColor(WorldObject(ItemType.teleport, Component("SUB_ZONE", ("subzone_id", 1000)))));
            Assert.Equal(Color.yellow, ItemUtils.AgroColor(WorldObject(ItemType.teleport, Component("SUB_ZONE", ("subzone_id", 999)))));
            Assert.Equal(Color.white, ItemUtils.AgroColor(WorldObject(ItemType.teleport, Component("SUB_ZONE", ("subzone_id", 5)))));
        }
    }

    /// <summary>Names, icons and agro colours as the world shows them, from the start into the world.</summary>
    public class WorldNamesAndIconsTests : HostTest
    {
        private static Item Object(ItemType type, string id) => WorldObjectTests.Object(type, id);

        private static ScreenObjectView Marker(Item item) => WorldObjectTests.Marker(item);

        /// <summary>A pilot bot of B1 of the fraction, aiming at the ship given (or none).</summary>
        private static void Pilot(string id, FractionType fraction, string targetId = "") => Example.Servers.Objects.Add(new Example.Servers.WorldObject { World = "B1", Id = id,
            Type = ItemType.bot, Position = new[] { 0f, 0f, 200f }, Size = 10f, Components = new[] { Bot("BOT"), Component("bot_character", ("fraction", fraction.ToString())),
            Raceable(Race.Borguzands), Component("TARGET", ("target_id", targetId)) } });

        [Fact]
        public void InTheWorldThePilotsAvatarAndTheShipsMarkerShowTheirIconsAndOthersTheirNamesIconsAndRelationToThePilot()
        {
            // The pilots are added between the character screen and playing the character, so they
            // are among B1's objects when the world is entered.
            ToCharacterScreen();
            Pilot("guard", FractionType.SECURITY);
            Pilot("warrior", FractionType.WARRIOR);
            // ref-pilot is the player's id, so this bot aims at the pilot.
            Pilot("hunter", FractionType.WARRIOR, "ref-pilot");
            MyItem ship = PlayCharacter();
            var wing = Object(ItemType.player, "wing-B1");
            // The pilot (a recruit) sees pirates as enemies, security as allies, the rest neutral unless they aim at the pilot.
            var bots = new[] { ("bot-B1", "bot-B1", Color.red), ("guard", "Borguzand security", Color.white), ("warrior", "warrior", Color.yellow), ("hunter", "hunter", Color.red) };
            var markers = bots.Select(b => Marker(Object(ItemType.bot, b.Item1))).ToArray();
            // Eight frames let the avatar, markers and their colours update before they are read.
            Frames(8);
            Assert.Equal("RaceIcon1", Find<PlayerInfo>().avatarImage.overrideSprite.name);
            Assert.Equal("pilot", ship.Name);
            // The ship's marker and its image are both named "player".
            Assert.Equal(("player", "player"), (Marker(ship).name, Marker(ship).GetComponentInChildren<Image>().overrideSprite.name));
            Assert.Equal(bots.Select(b => ("bot_enemy", b.Item3)), markers.Select(m => (m.GetComponentInChildren<Image>().overrideSprite.name, m.GetComponentInChildren<Image>().color)));

            // Clicking another player's marker opens the target panel with its name and race
            // sprite.
            Host.Click(Marker(wing).gameObject);
            Until(() => MainCanvas.Get.Exists(CanvasPanelType.TargetObjectView));
            var info = MainCanvas.Get.GetView(CanvasPanelType.TargetObjectView).GetComponentInChildren<TargetInfoView>();
            Assert.Equal(("wing", "Borguzands"), (info.objectName.text, info.icon.overrideSprite.name));

            // Opens the object list from the HUD actions and shows the Misc tab.
            Host.Click(MainCanvas.Get.hud.toggle.gameObject);
            Host.Click(MainCanvas.Get.hud.GetComponentInChildren<GameActions>().objectListButton.gameObject);
            var list = MainCanvas.Get.GetView(CanvasPanelType.ObjectListPanel).GetComponentInChildren<ObjectTypeList>();
            Frames(1);
            Host.Click(list.typeViews[(int)ObjectTypeList.ObjectType.Misc].gameObject);
            // Rows are keyed by their name text, so ToDictionary fails if two rows share a name.
            var rows = list.objectList.GetComponentsInChildren<ObjectListDataView>().ToDictionary(r => r.nameText.text, r => (r.iconImage.overrideSprite.name, r.iconImage.color));
            // Each bot row must show the same icon and colour as its marker; the station row is
            // white.
            Assert.All(bots, b => Assert.Equal(("bot_enemy", b.Item3), rows[b.Item2]));
            Assert.Equal(("station", Color.white), rows["Station"]);
        }
    }
}
