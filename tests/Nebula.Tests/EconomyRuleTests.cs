/*
 * Checks the rules the economy flows rest on, through the UI against scripted server answers:
 * which price ranges produce an auction price filter, vendor prices and the 1 to 100000 clamp in
 * the sell panel, which sale paths a bound or vendorless item gets, when a listing is affordable,
 * who may register in an election, and when the rate prompt appears and where its answers lead.
 * Requests sent to Servers.SelectCharacter are recorded, and Sent and LastFilter read the newest
 * matching one, so each assertion refers to the latest request of its code.
 */
using System.Linq;
using Common;
using ExitGames.Client.Photon;
using Nebula.Client.Inventory;
using Nebula.Example;
using Nebula.Mmo.Games;
using Nebula.Mmo.Games.Strategies.Operations.SelectCharacter;
using Nebula.Mmo.Items;
using Nebula.Unity;
using Nebula.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Nebula.Tests
{
    /// <summary>The rules the economy jobs rest on: the auction price range, what may be sold where, and when the rate prompt shows and where it leads.</summary>
    public class EconomyRuleTests : HostTest
    {
        /// <summary>
        /// Unlike a null-conditional lookup, this throws when the panel is not shown.
        /// </summary>
        private static T Panel<T>(CanvasPanelType type) where T : Component => MainCanvas.Get.GetView(type).GetComponent<T>();

        /// <summary>
        /// Takes the newest auction-items request, reads its filter array and returns the filter
        /// whose type byte matches, or null when that request carried no such filter; with no
        /// auction request sent at all, Last throws.
        /// </summary>
        private static Hashtable LastFilter(AuctionFilterType type) => ((object[])Servers.SelectCharacter.Received
            .Last(r => r.OperationCode == (byte)SelectCharacterOperationCode.GetAuctionItems).Parameters[(byte)ParameterCode.Filters])
            .Cast<Hashtable>().FirstOrDefault(f => (byte)f["type"] == (byte)type);

        /// <summary>
        /// Kept: 1 to 100000 and 250 to 250. Dropped: a zero min, a min above the max, a max of
        /// 100001 and an empty min.
        /// </summary>
        [Theory]
        [InlineData("1", "100000", true)]
        [InlineData("250", "250", true)]
        [InlineData("0", "10", false)]
        [InlineData("5", "3", false)]
        [InlineData("10", "100001", false)]
        [InlineData("", "10", false)]
        public void APriceFilterIsSentOnlyForARangeWithin1And100000(string min, string max, bool sent)
        {
            CharacterScreenTests.CharacterScreen(Play(), "filter");
            // The filters panel is shown straight from the character screen, without the hub.
            MainCanvas.Get.Show(CanvasPanelType.FiltersView);
            var filters = Panel<FiltersView>(CanvasPanelType.FiltersView);
            filters.transform.Find("Price/Min").GetComponent<InputField>().text = min;
            filters.transform.Find("Price/Max").GetComponent<InputField>().text = max;
            Host.Click(filters.transform.Find("Apply").gameObject);
            Frames(1);
            Hashtable price = LastFilter(AuctionFilterType.Price);
            Assert.Equal(sent, price != null);
            // When sent, the filter carries the typed bounds unchanged.
            if (sent) Assert.Equal((int.Parse(min), int.Parse(max)), ((int)price["min_price"], (int)price["max_price"]));
            // Apply closes the panel whether or not the range was accepted.
            Assert.False(MainCanvas.Get.Exists(CanvasPanelType.FiltersView));
        }

        /// <summary>
        /// Wraps an inventory record in the shape the factory reads: the id is "it-" plus the
        /// template, the colour is green, and the bound flag sits under "binded".
        /// </summary>
        private static ClientInventoryItem Item(InventoryObjectType type, string template, bool bound, int count) => InventoryObjectInfoFactory.GetItem(new Hashtable {
            { "info", new Hashtable { { "id", "it-" + template }, { "type", (byte)type }, { "template", template }, { "color", (byte)ObjectColor.GREEN }, { "binded", bound } } }, { "count", count } });

        /// <summary>Enters the world, where the vendor's prices arrive (green weapons 120 each).</summary>
        private static void Seller()
        {
            EnterWorld();
            // Waits until the price collection knows a price for a single green WP0001, which is
            // when vendor prices have arrived.
            Until(() => GameData.instance.itemPriceCollection.TryGetPrice(Item(InventoryObjectType.Weapon, "WP0001", false, 1).Object, out _));
        }

        private static SellView Sell(ClientInventoryItem item)
        {
            // Opens the sell panel as for an item in cargo, then gives it two frames to build.
            MainCanvas.Get.Show(CanvasPanelType.SellView, new SellView.InitData { item = item, inventoryType = InventoryType.Cargo });
            Frames(2);
            return Panel<SellView>(CanvasPanelType.SellView);
        }

        private static OperationRequest Sent(SelectCharacterOperationCode code) => Servers.SelectCharacter.Received.LastOrDefault(r => r.OperationCode == (byte)code);

        [Fact]
        public void TheVendorPaysItsPriceForTheCountAndTheAuctionPriceIsKeptWithin1And100000()
        {
            Seller();
            SellView view = Sell(Item(InventoryObjectType.Weapon, "WP0001", false, 3));
            // 120 per item times 3 gives 360; setting the slider to 2 recomputes 240.
            Assert.Equal("360", view.storePriceText.text);
            Assert.NotNull(view.auctionToggle);
            view.selectCountSlider.slider.value = 2;
            Assert.Equal("240", view.storePriceText.text);
            Host.Click(view.transform.Find("StoreView/Sell").gameObject);
            Frames(1);
            var sale = Sent(SelectCharacterOperationCode.SellToNPC);
            // The vendor sale sends the id, the slider's count (2, not the item's 3) and the cargo
            // inventory type.
            Assert.Equal(("it-WP0001", 2, (byte)InventoryType.Cargo), ((string)sale.Parameters[(byte)ParameterCode.ItemId], (int)sale.Parameters[(byte)ParameterCode.Count], (byte)sale.Parameters[(byte)ParameterCode.InventoryType]));
            Assert.False(MainCanvas.Get.Exists(CanvasPanelType.SellView));
            Frames(1);

            view = Sell(Item(InventoryObjectType.Weapon, "WP0001", false, 1));
            Host.Click(view.auctionToggle.gameObject);
            // A non-numeric price is replaced by 1 on Put, and that click sends nothing.
            view.priceInput.text = "x";
            Host.Click(view.transform.Find("AuctionView/Put").gameObject);
            Assert.Equal("1", view.priceInput.text);
            Assert.Null(Sent(SelectCharacterOperationCode.PutToAuction));
            // A price over the top is clamped to 100000 as it is typed, and the next Put sends
            // that value.
            view.priceInput.text = "2500000";
            Assert.Equal("100000", view.priceInput.text);
            Host.Click(view.transform.Find("AuctionView/Put").gameObject);
            Assert.Equal(100000, (int)Sent(SelectCharacterOperationCode.PutToAuction).Parameters[(byte)ParameterCode.Price]);
        }

        [Fact]
        public void ABoundItemCannotGoToTheAuctionAndAnItemWithoutAVendorPriceOnlyToTheAuction()
        {
            Seller();
            SellView view = Sell(Item(InventoryObjectType.Weapon, "WP0001", true, 1));
            Frames(1);
            // Compared with == rather than Assert.Null so that a destroyed Unity object also
            // counts as absent.
            Assert.True(view.auctionToggle == null);
            // A bound item gets no auction toggle and opens on the store view.
            Assert.True(view.sellStoreView.activeSelf);
            MainCanvas.Get.Destroy(CanvasPanelType.SellView);
            Frames(1);

            // An element with no vendor price gets no store toggle, opens on the auction view and
            // shows an empty store price.
            view = Sell(Item(InventoryObjectType.NebulaElement, "NE01", false, 1));
            Frames(1);
            Assert.True(view.sellStoreToggle == null);
            Assert.True(view.sellAuctionView.activeSelf);
            Assert.Equal(string.Empty, view.storePriceText.text);
        }

        /// <summary>
        /// With 5000 credits a price of 5000 is still affordable; 5001 turns red and loses Buy.
        /// </summary>
        [Theory]
        [InlineData(5000, false, true)]
        [InlineData(5001, true, false)]
        public void AnothersListingIsRedAndNotOfferedOnlyWhenItCostsMoreThanTheCredits(int price, bool red, bool offered)
        {
            EconomyTests.ToWorkshop(false);
            // The auction answers with a single listing from another login at the price under
            // test.
            Servers.SelectCharacter.Answer((byte)SelectCharacterOperationCode.GetAuctionItems, request => Servers.Reply(request, 136, new Hashtable { { "items", new object[] { EconomyTests.Listing("lot", "trader", price, 60) } } }));
            var store = EconomyTests.Auction();
            // Waits for the credits text too, since affordability is judged against it.
            Until(() => EconomyTests.Rows().Length == 1 && store.playerCreditsCount.text == "5000");
            Host.Click(EconomyTests.Rows()[0].gameObject);
            Assert.Equal(red, EconomyTests.Rows()[0].priceText.color == Color.red);
            Assert.Equal(offered, EconomyTests.AuctionActions().Contains("Buy"));
        }

        /// <summary>The election tab in the workshop of a pilot of the level given, owning a coalition or not, with the credits given, while registration is open or not.</summary>
        [Theory]
        [InlineData(true, 15, 500, true, false, true)]
        [InlineData(false, 15, 500, true, false, false)]
        [InlineData(true, 14, 500, true, false, false)]
        [InlineData(true, 15, 499, true, false, false)]
        [InlineData(true, 15, 500, false, false, false)]
        [InlineData(true, 15, 500, true, true, false)]
        public void OnlyACoalitionOwnerOfLevel15With500CreditsMayRegisterWhileRegistrationIsOpen(bool owner, int level, int credits, bool open, bool candidate, bool offered)
        {
            EnterWorld();
            if (owner) SelectCharacterGame.Instance().CreateGuild("Wings", "Our coalition"); else SelectCharacterGame.Instance().GetGuild(0);
            PlanetTests.LevelUp(level);
            Until(() => GameData.instance.guildExists == owner && G.PlayerItem.character.level == level);
            // Opened an hour ago means registration is open; six days ago gives "No election now".
            Servers.ElectionOpened = CommonUtils.SecondsFrom1970() - (open ? 3600 : 6 * 86400);
            Servers.SelectCharacter.Answer((byte)SelectCharacterOperationCode.CheckCandidate, request => Servers.Reply(request, 148, candidate));
            InventoryTests.EnterWorkshop();
            // A store update carrying only the credits, under the race key.
            Servers.SelectCharacter.Push(new EventData { Code = (byte)Mmo.Games.GameEventCodes.UpdatePlayerStore, Parameters = new ParameterDictionary { { (byte)ParameterKey.Race, new Hashtable { { "credits", credits } } } } });
            Until(() => GameData.instance.store.credits == credits);
            InventoryTests.OpenHub();
            InventoryTests.Tab(hub => hub.raceElectionToggle);
            Host.Click(Find<RacesAndElectionView>().transform.Find("Tabs/Election").gameObject);
            // Waits for both the status text and the candidate flag before reading the button.
            Until(() => Find<ElectionView>().electionStatusText.text == (open ? "Candidates are registering" : "No election now") && GameData.instance.election.myElectionStatus.candidate == candidate);
            Assert.Equal(offered, Find<ElectionView>().registerButton.gameObject.activeSelf);
        }

        [Theory]
        [InlineData(-1, 5, true)]
        [InlineData(1, 12, true)]
        [InlineData(0, 12, false)]
        [InlineData(-1, 4, false)]
        public void TheRatePromptShowsFromLevel5UntilTheAppIsRated(int firstPass, int level, bool shown)
        {
            // A negative row leaves the setting unset: unset at level 5 shows the prompt, unset at
            // level 4 does not, 1 at level 12 shows it and 0 at level 12 does not.
            if (firstPass >= 0) PlayerPrefs.SetInt(UserSettings.kFirstPass, firstPass);
            Play();
            RateApp.CheckIfNeedShow(level);
            Assert.Equal(shown, Find<RateApp>() != null);
        }

        [Theory]
        [InlineData(3, "https://forum.examplespacegame.example/")]
        [InlineData(0, null)]
        public void ThreeStarsOrFewerLeadToTheForumAndLaterAsksAgain(int stars, string url)
        {
            Play();
            RateApp.CheckIfNeedShow(5);
            var prompt = Find<RateApp>();
            // A stars value of 0 clicks Later instead of a star.
            Host.Click(prompt.transform.Find(stars == 0 ? "LaterButton" : "Star" + stars).gameObject);
            // Clicking star N leaves exactly N toggles on.
            if (stars > 0) Assert.Equal(stars, prompt.toggles.Count(t => t.isOn));
            // Gives the prompt up to 12 frames to close itself.
            for (int i = 0; i < 12 && Find<RateApp>() != null; i++) Frames(1);
            Assert.Null(Find<RateApp>());
            // Three stars open the forum address; Later opens nothing.
            Assert.Equal(url, Host.OpenedUrls.LastOrDefault());
            // Later stores 1, so the prompt may ask again; rating stores 0, which the theory above
            // shows keeps it hidden.
            Assert.Equal(stars == 0 ? 1 : 0, PlayerPrefs.GetInt(UserSettings.kFirstPass, -1));
        }
    }
}
