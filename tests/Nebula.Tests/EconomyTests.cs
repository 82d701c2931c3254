/*
 * Walks the economy through the UI from entering the world into the workshop hub: auction filters,
 * paging, ordering and purchase, selling to the vendor or to the auction, buying consumables,
 * server pushes of credits, PvP points, bank, race commands and elections, and the player's own
 * listings. ToWorkshop, Auction, Rows, Listing and AuctionActions are shared with
 * EconomyRuleTests. Actions differ by layout: landscape views show their own action buttons, while
 * in portrait a toggle opens a separate actions panel; Offered, Buttons and Press hide that
 * difference. Sent returns the newest recorded request of a code, so assertions refer to the
 * latest one.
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
using Nebula.UI.Portrait;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Nebula.Tests
{
    /// <summary>The auction, the sale, the player's listings, the shops and the balances, from the start into the workshop.</summary>
    public class EconomyTests : HostTest
    {
        /// <summary>
        /// Returns null when no request of that code has been sent.
        /// </summary>
        private static OperationRequest Sent(SelectCharacterOperationCode code) => Servers.SelectCharacter.Received.LastOrDefault(r => r.OperationCode == (byte)code);

        /// <summary>
        /// An auction row from login at price, posted age seconds before now; the object is a
        /// level-1 green WP0001 for Ground Engineers, with id "obj-" plus the row id.
        /// </summary>
        internal static Hashtable Listing(string id, string login, int price, long age) => new Hashtable { { "store_item_id", id }, { "login", login }, { "count", 1 }, { "price", price },
            { "time", CommonUtils.SecondsFrom1970() - age }, { "object", new Hashtable { { "id", "obj-" + id }, { "type", (byte)InventoryObjectType.Weapon }, { "template", "WP0001" },
                { "level", 1 }, { "workshop", (byte)Workshop.B_GroundEngineer }, { "color", (byte)ObjectColor.GREEN } } } };

        /// <summary>From the start into the workshop, where the hub opens.</summary>
        internal static void ToWorkshop(bool portrait)
        {
            EnterWorld(portrait);
            InventoryTests.EnterWorkshop();
            InventoryTests.OpenHub();
        }

        /// <summary>The hub's auction tab.</summary>
        internal static AuctionStoreView Auction()
        {
            InventoryTests.Tab(hub => hub.auctionToggle);
            // The tab's view is built after the click, so it is polled for.
            Until(() => Find<AuctionStoreView>() != null);
            return Find<AuctionStoreView>();
        }

        /// <summary>
        /// Reads whichever auction view is shown, landscape or portrait, through their shared base
        /// type.
        /// </summary>
        internal static AuctionItemView[] Rows() => Find<AuctionViewBase>().content.GetComponentsInChildren<AuctionItemView>();

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void TheAuctionListsItsPageNewestFirstAndBuysAnothersAffordableListing(bool portrait)
        {
            ToWorkshop(portrait);
            var store = Auction();
            // Before any filter the default auction answer gives two rows.
            Until(() => Rows().Length == 2);
            AuctionAction("Filters");
            var filters = MainCanvas.Get.GetView(CanvasPanelType.FiltersView).transform;
            foreach (var filter in new[] { "Types/Weapons", "Colors/Green", "Workshops/Star" }) Host.Click(filters.Find(filter).gameObject);
            filters.Find("Price/Min").GetComponent<InputField>().text = "10";
            filters.Find("Price/Max").GetComponent<InputField>().text = "500";
            filters.Find("Level/Min").GetComponent<InputField>().text = "1";
            filters.Find("Level/Max").GetComponent<InputField>().text = "5";
            Host.Click(filters.Find("Apply").gameObject);
            // Apply sends the request at once, asking for page 0.
            var asked = Sent(SelectCharacterOperationCode.GetAuctionItems).Parameters;
            Assert.Equal(0, (int)asked[(byte)ParameterCode.Page]);
            // Each filter is flattened to its keys other than type, sorted and joined as key=value
            // with ";", and the filters are sorted too, so order in the request does not matter;
            // Weapons becomes object_type=0 and Star sends H_Star's byte.
            Assert.Equal(new[] { "color=" + (byte)ObjectColor.GREEN, "max_level=5;min_level=1", "max_price=500;min_price=10", "object_type=0", "workshop=" + (byte)Workshop.H_Star },
                ((object[])asked[(byte)ParameterCode.Filters]).Cast<Hashtable>().Select(f => string.Join(";", f.Keys.Cast<string>().Where(k => k != "type").OrderBy(k => k).Select(k => k + "=" + f[k]))).OrderBy(f => f));
            // The filtered answer leaves only lot1.
            Until(() => Rows().Length == 1 && Rows()[0].item.storeItemId == "lot1");

            Servers.SelectCharacter.Answer((byte)SelectCharacterOperationCode.BuyProduct, request => Servers.Reply(request, 148, true));
            // Page 0 answers three listings, posted 3 days plus a minute ago, a minute ago by the
            // player, and a day plus a minute ago; every later page answers none.
            Servers.SelectCharacter.Answer((byte)SelectCharacterOperationCode.GetAuctionItems, request => Servers.Reply(request, 136, new Hashtable { { "items", (int)request.Parameters[(byte)ParameterCode.Page] > 0 ? new object[0]
                : new object[] { Listing("old", "trader", 100, 3 * 86400 + 60), Listing("mine", "pilot", 50, 60), Listing("dear", "trader", 99999, 86400 + 60) } } }));
            AuctionAction("Next");
            Until(() => Rows().Length == 0);
            // Next asked for page 1, and Back returns to page 0.
            Assert.Equal(1, (int)Sent(SelectCharacterOperationCode.GetAuctionItems).Parameters[(byte)ParameterCode.Page]);
            AuctionAction("Back");
            Until(() => Rows().Length == 3);
            var rows = Rows();
            // Rows are ordered newest first: mine (60 s), dear (a day), old (3 days).
            Assert.Equal(new[] { "mine", "dear", "old" }, rows.Select(r => r.item.storeItemId));
            // The column shows whole days since posting: 60 s gives 0, 86460 s gives 1 and 259260
            // s gives 3.
            Assert.Equal(new[] { "0", "1", "3" }, rows.Select(r => r.expireText.text));
            // The player's own listing has a red name; 99999 is more than the 5000 credits so its
            // price is red, while 100 is not.
            Assert.Equal(Color.red, rows[0].nameText.color);
            Assert.Equal(Color.red, rows[1].priceText.color);
            Assert.NotEqual(Color.red, rows[2].priceText.color);
            Until(() => store.playerCreditsCount.text == "5000");

            Host.Click(Rows()[0].gameObject);
            // No Buy for the player's own listing, nor for the unaffordable one below.
            Assert.DoesNotContain("Buy", AuctionActions());
            Host.Click(Rows()[1].gameObject);
            Assert.DoesNotContain("Buy", AuctionActions());
            Host.Click(Rows()[2].gameObject);
            // Counts auction requests so far, to see the purchase trigger a new one.
            int pages = Servers.SelectCharacter.Received.Count(r => r.OperationCode == (byte)SelectCharacterOperationCode.GetAuctionItems);
            AuctionAction("Buy");
            // The confirmation names the item and its price before anything is sent.
            InventoryTests.Confirm("Buy Green Laser cannon for 100 credits?");
            Assert.Equal("old", Sent(SelectCharacterOperationCode.BuyProduct).Parameters[(byte)ParameterCode.ItemId]);
            // After a purchase the auction asks again from page 0, and the newest request of all
            // is a player store refresh.
            Until(() => Servers.SelectCharacter.Received.Count(r => r.OperationCode == (byte)SelectCharacterOperationCode.GetAuctionItems) > pages);
            Assert.Equal(0, (int)Sent(SelectCharacterOperationCode.GetAuctionItems).Parameters[(byte)ParameterCode.Page]);
            Assert.Equal(SelectCharacterOperationCode.GetPlayerStore, (SelectCharacterOperationCode)Servers.SelectCharacter.Received.Last().OperationCode);

            AuctionAction("Filters");
            Host.Click(MainCanvas.Get.GetView(CanvasPanelType.FiltersView).transform.Find("Reset").gameObject);
            // Reset sends an empty filter array rather than leaving the old filters.
            Assert.Empty((object[])Sent(SelectCharacterOperationCode.GetAuctionItems).Parameters[(byte)ParameterCode.Filters]);
        }

        private static SellView Sell(string id)
        {
            // Presses Sell in the item's actions in the current inventory tab, then waits two
            // frames for the panel.
            InventoryTests.Act(id, "Sell");
            Frames(2);
            return MainCanvas.Get.GetView(CanvasPanelType.SellView).GetComponent<SellView>();
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void AStationItemIsSoldToTheGameServersVendorOrPutToTheAuction(bool portrait)
        {
            ToWorkshop(portrait);
            InventoryTests.Tab(hub => hub.stationToggle);
            SellView sell = Sell("w-own");
            Assert.Equal("120", sell.storePriceText.text);
            Host.Click(sell.transform.Find("StoreView/Sell").gameObject);
            var sale = Sent(SelectCharacterOperationCode.SellToNPC).Parameters;
            // The vendor sale carries the station inventory type and the game server's id.
            Assert.Equal(("w-own", 1, (byte)InventoryType.Station, Servers.GameServerId), ((string)sale[(byte)ParameterCode.ItemId], (int)sale[(byte)ParameterCode.Count],
                (byte)sale[(byte)ParameterCode.InventoryType], (string)sale[(byte)ParameterCode.ServerId]));
            // Credits rise from 5000 by the 120 price, and the item leaves the inventory.
            Until(() => GameData.instance.store.credits == 5120 && InventoryTests.Count("w-own") == null);

            sell = Sell("w-other");
            Host.Click(sell.auctionToggle.gameObject);
            sell.priceInput.text = "300";
            Host.Click(sell.transform.Find("AuctionView/Put").gameObject);
            Assert.Equal(300, (int)Sent(SelectCharacterOperationCode.PutToAuction).Parameters[(byte)ParameterCode.Price]);
            // The put is also reported as an analytics event with the item type and price.
            Assert.Equal(("auction put", "Weapon", 300), (Host.AnalyticsEvents.Last().Key, Host.AnalyticsEvents.Last().Value["item_type"], Host.AnalyticsEvents.Last().Value["price"]));
            // The new listing appears in the player's store at 300 and the item leaves the
            // inventory.
            Until(() => GameData.instance.store.storeItems.Values.Any(l => (string)l.objectInfo["id"] == "w-other" && l.price == 300) && InventoryTests.Count("w-other") == null);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void TheConsumablesOnSaleAreBoughtWhenAffordableAndThePurchaseIsLogged(bool portrait)
        {
            ToWorkshop(portrait);
            var store = Auction();
            Host.Click(store.consumablesToggle.gameObject);
            var view = Find<ConsumableViewBase>();
            // Null in landscape, where Offered and Press use the view's own buttons.
            Toggle toggle = (view as ConsumableViewPortrait)?.actionsToggle;
            var rows = view.content.GetComponentsInChildren<ConsumableItemView>();
            Assert.Equal(new[] { ("FMJ bomb", "5", "100"), ("Repair grenade", "1", "8000") }, rows.Select(r => (r.nameText.text, r.countText.text, r.priceText.text)));
            Host.Click(rows[1].gameObject);
            // 8000 is more than the 5000 credits, so Buy is not offered.
            Assert.DoesNotContain("Buy", Offered(Find<ConsumableActions>(), toggle));
            Host.Click(rows[0].gameObject);
            Press(Find<ConsumableActions>(), toggle, "Buy");
            Assert.Equal("bomb_fmj", Sent(SelectCharacterOperationCode.BuyConsumableItem).Parameters[(byte)ParameterCode.ItemId]);
            Assert.True(MainCanvas.Get.Exists(CanvasPanelType.WaitView));
            Until(() => MainCanvas.Get.logView.GetComponentsInChildren<Text>().Any(t => t.text.Contains("Purchase completed")) && !MainCanvas.Get.Exists(CanvasPanelType.WaitView));
            // 4900 after paying 100, and the inventory now holds 5 FMJ bombs, the row's count.
            Until(() => store.playerCreditsCount.text == "4900" && GameData.instance.inventory.ItemCount(InventoryObjectType.CONSUMABLE_BOMB_FMJ, "bomb_fmj") == 5);
        }

        /// <summary>
        /// Wraps data as a generic event with the sub-code as an int under SubCode and the data
        /// under AdditionalData.
        /// </summary>
        private static EventData Generic(SelectCharacterGenericEventSubCode code, Hashtable data) => new EventData { Code = (byte)GameEventCodes.Generic,
            Parameters = new ParameterDictionary { { (byte)ParameterKey.SubCode, (int)code }, { (byte)ParameterKey.AdditionalData, data } } };

        /// <summary>
        /// Exact text match, so a different message containing the text does not count.
        /// </summary>
        private static bool Logged(string text) => MainCanvas.Get.logView.GetComponentsInChildren<Text>().Any(t => t.text == text);

        [Fact]
        public void TheServersCreditPvpPointAndBankPushesUpdateTheBalancesAndTheLog()
        {
            EnterWorld();
            // The starting PvP points are 10, so the push of 40 is logged as receiving 30.
            Until(() => GameData.instance.store.pvpPoints == 10);
            Servers.SelectCharacter.Push(Generic(SelectCharacterGenericEventSubCode.CreditsReceived, new Hashtable { { (byte)ParameterKey.PlayerCredits, 250 } }));
            Servers.SelectCharacter.Push(Generic(SelectCharacterGenericEventSubCode.PlayerPvpPointsUpdated, new Hashtable { { (byte)ParameterKey.PlayerPvpPoints, 40 } }));
            Servers.SelectCharacter.Push(Generic(SelectCharacterGenericEventSubCode.Bank, new Hashtable { { "max_slots", 30 }, { "items", new object[] {
                new Hashtable { { "info", new Hashtable { { "id", "el1" }, { "type", (byte)InventoryObjectType.NebulaElement } } }, { "count", 3 } } } } }));
            Until(() => Logged("You receive 250 credits") && Logged("You receive 30 PvP points") && GameData.instance.bank.MaxSlots == 30);
            Assert.Equal(40, GameData.instance.pvpPoints);
            // The bank holds the pushed element as its only item.
            Assert.Equal("el1", GameData.instance.bank.itemList.Single().Object.Id);
        }

        /// <summary>
        /// A race command post record; exp 3000 shows as lvl 3 and 0 as lvl 1.
        /// </summary>
        private static Hashtable Member(string login, string name, int exp) => new Hashtable { { "has", true }, { "characterID", "c-" + login }, { "characterName", name },
            { "login", login }, { "exp", exp }, { "workshop", (int)Workshop.B_GroundEngineer } };

        /// <summary>
        /// Reads the three posts under a race by child name as "status name level"; an empty post
        /// leaves two trailing spaces, as in "First admiral  ".
        /// </summary>
        private static string[] Command(Transform race) => new[] { "Commander", "Admiral1", "Admiral2" }.Select(post => race.Find(post).GetComponent<RaceCommandMemberView>())
            .Select(m => m.commandStatusText.text + " " + m.nameText.text + " " + m.levelText.text).ToArray();

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void TheRaceTabShowsEachRacesCommandAndPointsAndTheServersNewCommand(bool portrait)
        {
            ToWorkshop(portrait);
            // Only Borguzands has a command, and only its commander.
            Servers.SelectCharacter.Answer((byte)SelectCharacterOperationCode.GetRaceCommands, request => Servers.Reply(request, 136, new Hashtable {
                { (int)Race.Borguzands, new Hashtable { { "commander", Member("ace", "Nova", 3000) } } } }));
            Servers.SelectCharacter.Answer((byte)SelectCharacterOperationCode.GetRaceStats, request => Servers.Reply(request, 136, new Hashtable {
                { (int)Race.Humans, 120 }, { (int)Race.Borguzands, 300 }, { (int)Race.Criptizoids, 80 } }));
            InventoryTests.Tab(hub => hub.raceElectionToggle);
            Until(() => Find<RaceStatsView>() != null);
            var races = Find<RaceStatsView>().transform;
            var borguzands = races.Find("Borguzands");
            Until(() => borguzands.Find("Stat/Points").GetComponent<Text>().text == "Points: 300");
            // A member shows as login followed by the character name in brackets.
            Assert.Equal(new[] { "Commander ace[Nova] lvl 3", "First admiral  ", "Second admiral  " }, Command(borguzands));
            Assert.Equal(new[] { "Commander  ", "First admiral  ", "Second admiral  " }, Command(races.Find("Humans")));
            Assert.Equal("Points: 120", races.Find("Humans/Stat/Points").GetComponent<Text>().text);

            Servers.SelectCharacter.Push(Generic(SelectCharacterGenericEventSubCode.CommandsUpdated, new Hashtable {
                { (int)Race.Borguzands, new Hashtable { { "commander", Member("ace", "Nova", 3000) }, { "firstAdmiral", Member("bo", "Vega", 0) } } } }));
            // The pushed commands replace the shown ones, filling the first admiral.
            Until(() => Command(borguzands)[1] == "First admiral bo[Vega] lvl 1");
            Servers.SelectCharacter.Push(Generic(SelectCharacterGenericEventSubCode.NewRaceCommanderElected, new Hashtable { { (byte)ParameterKey.RaceCommader, "bo" } }));
            // The election message names the race and the new commander's login.
            Until(() => Logged("Borguzands elected new commander bo"));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ACoalitionOwnerOfLevel15RegistersWhileRegistrationIsOpenEachPilotVotesOnceAndTheWinnerCommandsWhenVotingCloses(bool portrait)
        {
            EnterWorld(portrait);
            SelectCharacterGame.Instance().CreateGuild("Wings", "Our coalition");
            PlanetTests.LevelUp(15);
            Until(() => GameData.instance.guildExists && G.PlayerItem.character.level == 15);
            int now = CommonUtils.SecondsFrom1970();
            // Opened 25 hours ago: registration is open with 1 day left, as the timer text shows.
            Servers.ElectionOpened = now - 86400 - 3600;
            InventoryTests.EnterWorkshop();
            InventoryTests.OpenHub();
            InventoryTests.Tab(hub => hub.raceElectionToggle);
            Host.Click(Find<RacesAndElectionView>().transform.Find("Tabs/Election").gameObject);
            var election = Find<ElectionView>();
            Until(() => election.electionStatusText.text == "Candidates are registering" && election.registerButton.gameObject.activeSelf);
            Assert.Equal("Days to the end of registration: 1", election.timerText.text);
            Host.Click(election.registerButton.gameObject);
            // Registering lists the pilot with no votes and hides the register button; candidates
            // cannot vote yet.
            Until(() => election.content.GetComponentsInChildren<CandidateView>().Length == 1 && !election.registerButton.gameObject.activeSelf);
            var candidate = election.content.GetComponentInChildren<CandidateView>();
            Assert.Equal(("pilot", "0"), (candidate.nameText.text, candidate.voicesText.text));
            Assert.False(candidate.voteButton.gameObject.activeSelf);

            // Moving the opening back to 4 days ago starts voting, but the view only sees it at
            // its next refresh: after 470 frames the status is unchanged, and within 10 more it
            // has asked the server exactly once more.
            Servers.ElectionOpened = now - 4 * 86400;
            int asked = Servers.SelectCharacter.Received.Count(r => r.OperationCode == (byte)SelectCharacterOperationCode.GetElectionInfo);
            Frames(470);
            Assert.Equal("Candidates are registering", election.electionStatusText.text);
            Frames(10);
            Until(() => election.electionStatusText.text == "Voting is open" && candidate.voteButton.gameObject.activeSelf);
            Assert.Equal(asked + 1, Servers.SelectCharacter.Received.Count(r => r.OperationCode == (byte)SelectCharacterOperationCode.GetElectionInfo));
            Host.Click(candidate.voteButton.gameObject);
            // The vote targets the candidate's character id, not the login.
            Assert.Equal("id-Ara", Sent(SelectCharacterOperationCode.Vote).Parameters[(byte)ParameterCode.TargetId]);
            Until(() => candidate.voicesText.text == "1" && !candidate.voteButton.gameObject.activeSelf);

            // Six days ago closes voting; the race tab then shows the winner as commander and the
            // log announces it.
            Servers.ElectionOpened = now - 6 * 86400;
            Host.Click(Find<RacesAndElectionView>().transform.Find("Tabs/RaceStats").gameObject);
            var borguzands = Find<RaceStatsView>().transform.Find("Borguzands");
            Until(() => Command(borguzands)[0] == "Commander pilot[Ara] lvl 1" && Logged("Borguzands elected new commander pilot"));
            // After the election Borguzands shows 10 points and Humans 0.
            Assert.Equal(("Points: 10", "Points: 0"), (borguzands.Find("Stat/Points").GetComponent<Text>().text, Find<RaceStatsView>().transform.Find("Humans/Stat/Points").GetComponent<Text>().text));
        }

        private static StoreItemView[] Listings() => Find<MyStoreViewBase>().content.GetComponentsInChildren<StoreItemView>();

        /// <summary>
        /// Picks the one visible button with that label; Single throws if none or several match.
        /// </summary>
        private static void StoreAction(string label) => Host.Click(Find<StoreActions>().buttons.Single(b => b.gameObject.activeInHierarchy && b.GetComponentInChildren<Text>().text == label).gameObject);

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void MyListingsShowTheSlotsUsedAndTheirPricesChangeOrTheyComeOff(bool portrait)
        {
            ToWorkshop(portrait);
            InventoryTests.Tab(hub => hub.stationToggle);
            SellView sell = Sell("w-other");
            Host.Click(sell.auctionToggle.gameObject);
            sell.priceInput.text = "300";
            Host.Click(sell.transform.Find("AuctionView/Put").gameObject);
            Frames(1);
            var store = Auction();
            Host.Click(store.storeToggle.gameObject);
            Until(() => Listings().Length == 1);
            // Slots in use over the limit of 10.
            Assert.Equal("On sale: <color=green>1/10</color>", Find<MyStoreViewBase>().storeItemCount.text);
            Assert.Equal("300", Listings()[0].priceText.text);

            Host.Click(Listings()[0].gameObject);
            StoreAction("Change price");
            var edit = MainCanvas.Get.GetView(CanvasPanelType.EditPriceView).GetComponent<EditPriceView>();
            Assert.Equal("Current price: 300", edit.currentPriceText.text);
            // Non-digits are dropped as typed: "45x0" becomes "450".
            edit.input.text = "45x0";
            Assert.Equal("450", edit.input.text);
            Host.Click(edit.transform.Find("Apply").gameObject);
            Assert.Equal(450, (int)Sent(SelectCharacterOperationCode.SetNewPrice).Parameters[(byte)ParameterCode.Price]);
            Until(() => Listings()[0].priceText.text == "450");

            StoreAction("Take off the auction");
            // Taking off sends the listing's store item id, and the list then empties.
            Assert.Equal(Listings()[0].item.storeItemID, Sent(SelectCharacterOperationCode.RemoveProduct).Parameters[(byte)ParameterCode.ItemId]);
            Until(() => Listings().Length == 0);
            Assert.Equal("On sale: <color=green>0/10</color>", Find<MyStoreViewBase>().storeItemCount.text);
        }

        /// <summary>The labels of the actions now offered: the view's buttons, or in portrait those of the actions panel its toggle opens (none when it closes at once).</summary>
        private static string[] Offered(BaseActions actions, Toggle portrait) => Buttons(actions, portrait).Select(b => b.GetComponentInChildren<Text>().text).ToArray();

        /// <summary>
        /// Waits a frame so the offered actions reflect the last click. In portrait the toggle is
        /// clicked off first if it is on and then on again, so the panel is reopened for the
        /// current selection; a panel that closes at once yields no buttons.
        /// </summary>
        private static Button[] Buttons(BaseActions actions, Toggle portrait)
        {
            Frames(1);
            if (portrait == null) return actions.buttons.Where(b => b.gameObject.activeInHierarchy).ToArray();
            if (portrait.isOn) Host.Click(portrait.gameObject);
            Host.Click(portrait.gameObject);
            Frames(1);
            var panel = MainCanvas.Get.GetView(CanvasPanelType.PortraitHudActionsView);
            return panel == null ? new Button[0] : panel.GetComponent<HudActionsView>().buttons.Where(b => b.gameObject.activeInHierarchy).ToArray();
        }

        /// <summary>
        /// Single throws when the label is not offered, which makes a missing action fail the test
        /// here.
        /// </summary>
        private static void Press(BaseActions actions, Toggle portrait, string label) => Host.Click(Buttons(actions, portrait).Single(b => b.GetComponentInChildren<Text>().text == label).gameObject);

        /// <summary>
        /// Portrait auction views have an actions toggle; landscape ones give null, so their own
        /// buttons are read.
        /// </summary>
        internal static string[] AuctionActions() => Offered(Find<AuctionActions>(), (Find<AuctionViewBase>() as AuctionViewPortrait)?.actionsToggle);

        private static void AuctionAction(string label) => Press(Find<AuctionActions>(), (Find<AuctionViewBase>() as AuctionViewPortrait)?.actionsToggle, label);
    }
}
