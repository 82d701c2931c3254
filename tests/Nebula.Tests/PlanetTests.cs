/*
 * Exercises the world's PvP store, planet slots and mining stations, each test in both landscape
 * and portrait. World reaches a playing character after Servers add the planets and stores. Open
 * moves the player's ship next to an object, clicks the object's marker, waits until the target is
 * that object, and presses the first entry of the pie menu, which opens the object's panel.
 * LevelUp pushes an ItemProperties event with a bot_character component carrying the new level,
 * and the store test uses it to unlock buying. The assertions read panel texts, the requests
 * Servers received, and the inventory.
 */
using System.Linq;
using Common;
using ExitGames.Client.Photon;
using Nebula.Example;
using Nebula.Mmo.Games;
using Nebula.Mmo.Games.Strategies.Operations.SelectCharacter;
using Nebula.Mmo.Items;
using Nebula.UI;
using Nebula.UI.Base;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Nebula.Tests
{
    /// <summary>The world's PvP store, planets and mining stations, reached by the target's menu.</summary>
    public class PlanetTests : HostTest
    {
        /// <summary>From the start into a world with its planet and PvP store station.</summary>
        private static void World(bool portrait)
        {
            // Planets and stores are added after the character screen is reached and before play
            // starts, so they exist when the world loads.
            ToCharacterScreen(portrait);
            Servers.AddPlanetsAndStores();
            PlayCharacter();
        }

        /// <summary>The ship by the object taps its marker and presses the first action of the menu over it.</summary>
        private static void Open(Item item, Vector3 at)
        {
            // Moving the ship's view puts it by the object. Two frames let the move take effect
            // before the marker is clicked.
            G.PlayerItem.View.transform.position = at;
            Frames(2);
            Host.Click(WorldObjectTests.Marker(item).gameObject);
            // The pie menu is pressed only once the target is this item, so its first entry
            // belongs to the right object.
            Until(() => G.PlayerItem.Target.targetItem == item);
            Host.Click(WorldObjectTests.Menu("pie").items[0]);
        }

        /// <summary>The game server tells the pilot's ship its new level.</summary>
        internal static void LevelUp(int level) => Servers.Game.Push(new EventData { Code = (byte)GameServerEventCode.ItemProperties, Parameters = new ParameterDictionary {
            { (byte)ParameterCode.PersistentEntityId, G.PlayerItem.Id }, { (byte)ParameterCode.ItemType, (byte)ItemType.player },
            { (byte)ParameterCode.Info, new object[] { Servers.Component("bot_character", ("level", level)) } } } });

        /// <summary>
        /// Matches any Text under the log view that contains the text, so the formatted part of a
        /// longer log line is enough.
        /// </summary>
        private static bool Logged(string text) => MainCanvas.Get.logView.GetComponentsInChildren<Text>().Any(t => t.text.Contains(text));

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ThePvpStoreSellsItsOffersForPvpPointsFromLevel5IntoACargoWithRoom(bool portrait)
        {
            World(portrait);
            Open(WorldObjectTests.Object(ItemType.bot, "pvpstore-B1"), new Vector3(-500f, 0f, -300f));
            Until(() => Find<PvpStoreItemView>() != null);
            var store = Find<PvpStoreView>();
            var rows = store.content.GetComponentsInChildren<PvpStoreItemView>(true);
            // There are two offers: 300 points shown in red and 5 points in white, against the
            // pilot's 10 PvP points. Below level 5 the warning is shown and no row offers a buy
            // button.
            Assert.Equal(new[] { "Price: <color=red>300</color>", "Price: <color=white>5</color>" }, rows.Select(r => r.priceText.text));
            Assert.Equal("The PvP store opens at level 5", store.warningText.text);
            Assert.Equal("You have 10 PvP points", store.pvpPointsText.text);
            Assert.DoesNotContain(rows, r => r.buyButton.gameObject.activeSelf);

            // After levelling up, the store is closed and opened again, so its rows are built anew
            // for level 5.
            LevelUp(5);
            Until(() => G.PlayerItem.character.level == 5);
            Host.Click(store.closeButton.gameObject);
            Assert.False(MainCanvas.Get.Exists(CanvasPanelType.PvpStore));
            Open(WorldObjectTests.Object(ItemType.bot, "pvpstore-B1"), new Vector3(-500f, 0f, -300f));
            Until(() => Find<PvpStoreItemView>() != null);
            store = Find<PvpStoreView>();
            rows = store.content.GetComponentsInChildren<PvpStoreItemView>(true);
            // Only the offer the pilot can afford, 5 of 10 points, gets a buy button.
            Assert.True(rows[1].buyButton.gameObject.activeSelf);
            Assert.False(rows[0].buyButton.gameObject.activeSelf);
            Host.Click(rows[1].buyButton.gameObject);
            // The purchase is sent with the offer's item id. The wait needs the points to drop
            // from 10 to 5, the purchase notification, and module pvp-m5 in the inventory.
            Assert.Equal("pvp_cm", Servers.SelectCharacter.Received.Last().Parameters[(byte)ParameterCode.ItemId]);
            Until(() => store.pvpPointsText.text == "You have 5 PvP points" && MainCanvas.Get.transform.Find("NotificationMessage(Clone)") != null
                && GameData.instance.inventory.ItemCount(InventoryObjectType.Module, "pvp-m5") == 1);
            Assert.Equal("<color=lightblue>Purchase completed</color>", MainCanvas.Get.transform.Find("NotificationMessage(Clone)").GetComponentInChildren<Text>().text);

            // The BuyPVPItem answer is replaced with PvpShopItemDontExists in 148, and that
            // error's formatted text must then show in the log.
            Servers.SelectCharacter.Answer((byte)SelectCharacterOperationCode.BuyPVPItem, request => Servers.Reply(request, 148, (int)RPCErrorCode.PvpShopItemDontExists));
            Host.Click(rows[1].buyButton.gameObject);
            string missing = MainCanvas.Get.logView.formatter.FormatRPCError(RPCErrorCode.PvpShopItemDontExists);
            Until(() => Logged(missing));

            // The request count is taken before the inventory is set to one slot that is already
            // filled. The unchanged count afterwards proves the full-inventory error is raised on
            // the client without sending anything.
            int sent = Servers.SelectCharacter.Received.Count;
            Servers.Game.Push(new EventData { Code = (byte)GameServerEventCode.InventoryUpdated, Parameters = new ParameterDictionary { { (byte)ParameterCode.Data, new Hashtable {
                { "max_slots", 1 }, { "items", new object[] { new Hashtable { { "info", new Hashtable { { "id", "NE01" }, { "type", (byte)InventoryObjectType.NebulaElement } } }, { "count", 1 } } } } } } } });
            Until(() => GameData.instance.inventory.MaxSlots == 1);
            Host.Click(rows[1].buyButton.gameObject);
            Assert.True(Logged(MainCanvas.Get.logView.formatter.FormatRPCError(RPCErrorCode.FullInventory)));
            Assert.Equal(sent, Servers.SelectCharacter.Received.Count);
        }

        private static PlanetSlotView[] Slots() => Find<PlanetScrollView>().content.GetComponentsInChildren<PlanetSlotView>();

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void APlanetsFreeSlotTakesTheRacesStationItemAndAFilledSlotTargetsItsStation(bool portrait)
        {
            World(portrait);
            var planet = WorldObjectTests.Object(ItemType.bot, "planet-B1");
            Open(planet, new Vector3(0f, 0f, 1600f));
            // Planet-B1 has 3 slots, all free at first.
            Until(() => Find<PlanetScrollView>() != null && Slots().Length == 3);
            var view = Find<PlanetScrollView>();
            Assert.Equal(("Argon", "Stations: 0 of 3"), (view.resourceNameText.text, view.slotCountText.text));
            Assert.Equal(new[] { "Free: place a station" }, Slots().Select(s => s.freeText.text).Distinct());

            // Clicking a free slot closes the planet view and opens the inventory picker. The
            // picker offers only station1, with a Set up button.
            Host.Click(Slots()[1].gameObject);
            Assert.False(MainCanvas.Get.Exists(CanvasPanelType.PlanetView));
            var picker = MainCanvas.Get.GetView(CanvasPanelType.UniversalInventoryView).GetComponent<UniversalInventoryViewBase>();
            Assert.Equal(new[] { "station1" }, picker.content.GetComponentsInChildren<InventoryItemViewBase>().Select(r => r.item.Object.Id));
            Assert.Equal("Set up", picker.okButton.GetComponentInChildren<Text>().text);
            Host.Click(picker.okButton.gameObject);
            // The ExecAction arguments are the planet id, the station item id and the slot index,
            // here 1.
            var args = (object[])Servers.Game.Received.Last(r => r.OperationCode == (byte)GameOperationCode.ExecAction).Parameters[(byte)ParameterCode.Parameters];
            Assert.Equal(new object[] { "planet-B1", "station1", 1 }, args);
            // The station's id comes from the planet id and the slot index: planet-B1 with slot 1
            // gives mining-planet-B1-1.
            var station = WorldObjectTests.Object(ItemType.bot, "mining-planet-B1-1");

            Open(planet, new Vector3(0f, 0f, 1600f));
            // After reopening, slot 1 is filled: its free text is empty and the count reads 1 of
            // 3. It shows the Borguzands race and the owner mark, and clicking it targets the
            // station.
            Until(() => Find<PlanetScrollView>() != null && Slots().Length == 3 && Slots()[1].freeText.text == "");
            Assert.Equal("Stations: 1 of 3", Find<PlanetScrollView>().slotCountText.text);
            Assert.Equal(("Borguzands", true), (Slots()[1].raceText.text, Slots()[1].iAmOwnerText.gameObject.activeSelf));
            Host.Click(Slots()[1].gameObject);
            Until(() => G.PlayerItem.Target.targetItem == station);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void AnOwnStationShowsWhatItMinedAndCollectsItAndItsModelBeamsToTheNearestPlanet(bool portrait)
        {
            World(portrait);
            // The station is created directly in slot 0, so its id is mining-planet-B1-0. Two
            // frames let its laser, its sound and its model orientation be set up.
            NetworkGame.Instance().CreateMiningStation("planet-B1", "station1", 0);
            var station = WorldObjectTests.Object(ItemType.bot, "mining-planet-B1-0");
            var planet = WorldObjectTests.Object(ItemType.bot, "planet-B1");
            Frames(2);
            Assert.Equal("MiningLaser(Clone)", Find<Nebula.Unity.MiningLaser>().name);
            Assert.Equal("BorguzandsCreateStructure", Find<AudioControloller>().effectSource.clip.name);
            // The model's forward axis must match the unit vector from the station to the planet,
            // within 0.001.
            Assert.True(Vector3.Distance((planet.View.transform.position - station.View.transform.position).normalized, station.Component.Model.transform.forward) < 0.001f);

            Open(station, new Vector3(400f, 0f, 1550f));
            var view = MainCanvas.Get.GetView(CanvasPanelType.MiningStationView).GetComponent<MiningStationView>();
            // The panel is ready once collected reads 0 of 100. HP is full at 1000 and the mined
            // element is the planet's Argon.
            Until(() => view.collectedText.text == "0 / 100");
            Assert.Equal(("1000 / 1000", "Argon", "0"), (view.hpText.text, view.elementNameText.text, view.warnOutProgressText.text));
            Host.Click(view.collectAllButton.gameObject);
            // Collect all sends an ExecAction named CollectElementsFromMiningStation with the
            // station id as its first argument, and closes the panel.
            var collect = Servers.Game.Received.Last(r => r.OperationCode == (byte)GameOperationCode.ExecAction);
            Assert.Equal(("CollectElementsFromMiningStation", "mining-planet-B1-0"), ((string)collect.Parameters[(byte)ParameterCode.Action], (string)((object[])collect.Parameters[(byte)ParameterCode.Parameters])[0]));
            Assert.False(MainCanvas.Get.Exists(CanvasPanelType.MiningStationView));
        }
    }
}
