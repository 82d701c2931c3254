using System.Linq;
using Common;
using ExitGames.Client.Photon;
using Nebula.Example;
using Nebula.Mmo.Games;
using Nebula.Mmo.Games.Strategies.Operations.SelectCharacter;
using Nebula.Mmo.Items;
using Nebula.UI;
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
            ToCharacterScreen(portrait);
            Servers.AddPlanetsAndStores();
            PlayCharacter();
        }

        /// <summary>The ship by the object taps its marker and presses the first action of the menu over it.</summary>
        private static void Open(Item item, Vector3 at)
        {
            G.PlayerItem.View.transform.position = at;
            Frames(2);
            Host.Click(WorldObjectTests.Marker(item).gameObject);
            Until(() => G.PlayerItem.Target.targetItem == item);
            Host.Click(WorldObjectTests.Menu("pie").items[0]);
        }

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
            Assert.Equal(new[] { "Price: <color=red>300</color>", "Price: <color=white>5</color>" }, rows.Select(r => r.priceText.text));
            Assert.Equal("The PvP store opens at level 5", store.warningText.text);
            Assert.Equal("You have 10 PvP points", store.pvpPointsText.text);
            Assert.DoesNotContain(rows, r => r.buyButton.gameObject.activeSelf);

            Servers.Game.Push(new EventData { Code = (byte)GameServerEventCode.ItemProperties, Parameters = new ParameterDictionary { { (byte)ParameterCode.PersistentEntityId, G.PlayerItem.Id },
                { (byte)ParameterCode.ItemType, (byte)ItemType.player }, { (byte)ParameterCode.Info, new object[] { Servers.Component("bot_character", ("level", 5)) } } } });
            Until(() => G.PlayerItem.character.level == 5);
            Host.Click(store.closeButton.gameObject);
            Assert.False(MainCanvas.Get.Exists(CanvasPanelType.PvpStore));
            Open(WorldObjectTests.Object(ItemType.bot, "pvpstore-B1"), new Vector3(-500f, 0f, -300f));
            Until(() => Find<PvpStoreItemView>() != null);
            store = Find<PvpStoreView>();
            rows = store.content.GetComponentsInChildren<PvpStoreItemView>(true);
            Assert.True(rows[1].buyButton.gameObject.activeSelf);
            Assert.False(rows[0].buyButton.gameObject.activeSelf);
            Host.Click(rows[1].buyButton.gameObject);
            Assert.Equal("pvp_cm", Servers.SelectCharacter.Received.Last().Parameters[(byte)ParameterCode.ItemId]);
            Until(() => store.pvpPointsText.text == "You have 5 PvP points" && MainCanvas.Get.transform.Find("NotificationMessage(Clone)") != null);
            Assert.Equal("<color=lightblue>Purchase completed</color>", MainCanvas.Get.transform.Find("NotificationMessage(Clone)").GetComponentInChildren<Text>().text);

            Servers.SelectCharacter.Answer((byte)SelectCharacterOperationCode.BuyPVPItem, request => Servers.Reply(request, 148, (int)RPCErrorCode.PvpShopItemDontExists));
            Host.Click(rows[1].buyButton.gameObject);
            string missing = MainCanvas.Get.logView.formatter.FormatRPCError(RPCErrorCode.PvpShopItemDontExists);
            Until(() => Logged(missing));

            int sent = Servers.SelectCharacter.Received.Count;
            Servers.Game.Push(new EventData { Code = (byte)GameServerEventCode.InventoryUpdated, Parameters = new ParameterDictionary { { (byte)ParameterCode.Data, new Hashtable {
                { "max_slots", 1 }, { "items", new object[] { new Hashtable { { "info", new Hashtable { { "id", "NE01" }, { "type", (byte)InventoryObjectType.NebulaElement } } }, { "count", 1 } } } } } } } });
            Until(() => GameData.instance.inventory.MaxSlots == 1);
            Host.Click(rows[1].buyButton.gameObject);
            Assert.True(Logged(MainCanvas.Get.logView.formatter.FormatRPCError(RPCErrorCode.FullInventory)));
            Assert.Equal(sent, Servers.SelectCharacter.Received.Count);
        }
    }
}
