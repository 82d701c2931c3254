using System.Linq;
using Ads;
using Common;
using ExitGames.Client.Photon;
using Nebula.Example;
using Nebula.Mmo.Games.Strategies.Operations.SelectCharacter;
using Nebula.UI;
using UnityEngine;
using UnityEngine.UI;
using WebBackend;
using Xunit;

namespace Nebula.Tests
{
    /// <summary>The store scene, the web character list and the in-app store, reached from the character screen; the ad button and the rate prompt in the world.</summary>
    public class StoreTests : HostTest
    {
        /// <summary>Logs in as the named pilot and presses the character screen's store button: the store scene opens.</summary>
        private static StoreCanvas Store(string login, bool portrait = false)
        {
            // The character screen has to come first, because OpenStore clicks the store button on
            // the GameTimeView found in that screen.
            CharacterScreenTests.CharacterScreen(Play(portrait), login);
            return OpenStore();
        }

        private static StoreCanvas OpenStore()
        {
            Host.Click(Find<GameTimeView>().storeButton.gameObject);
            // Waits for both the scene name and a PassesView, so callers can Find the pass view
            // right away without waiting again.
            Until(() => Application.loadedLevelName == Scenes.Store && Find<PassesView>() != null);
            return StoreCanvas.Get;
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void TheStoreButtonOpensTheStoreSceneWithTheLayoutsStorePanel(bool portrait)
        {
            StoreCanvas store = Store("buyer", portrait);
            // The landscape clone's name begins "Store(", so a prefix check tells it apart from
            // the portrait prefab.
            Assert.StartsWith(portrait ? "Store_Portrait" : "Store(", Find<PassesView>().name);
            // The character screen's view is gone, so the store replaced that scene, while
            // MainCanvas is still expected to exist.
            Assert.Null(Find<SelectCharacterView>());
            Assert.NotNull(MainCanvas.Get);

            // Created with a panel type only; the clone's name shows which layout's
            // character-selection prefab was picked.
            GameObject panel = store.Create(StoreCanvas.StorePanelType.CharacterSelection);
            Assert.StartsWith(portrait ? "CharacterSelection_Portrait" : "CharacterSelection(", panel.name);
        }

        [Fact]
        public void TheWebCharacterListShowsTheAccountsCharactersPreselectsTheServersChoiceAndHandsOnThePick()
        {
            LoginView login = Play();
            // Seeds two characters under one game ref; both carry level 1, but the rows below
            // expect levels "1" and "2", matching exp 0 and 1000, so the shown level does not come
            // from the level field.
            foreach (var (id, name, race, workshop, exp) in new[] { ("c1", "Orion", Race.Humans, Workshop.H_Star, 0), ("c2", "Vega", Race.Borguzands, Workshop.B_GroundEngineer, 1000) })
                Servers.Characters.Add(new Hashtable { { "gameRef", "ref-shopper" }, { "characterId", id }, { "name", name }, { "race", (byte)race }, { "workshop", (byte)workshop }, { "exp", exp }, { "icon", 1 }, { "level", 1 } });
            SelectCharacterView screen = CharacterScreenTests.CharacterScreen(login, "shopper");
            Until(() => screen.content.GetComponentsInChildren<CharacterView>().Length == 2);
            // Picking the second row on the character screen sets the selected id to "c2", which
            // the store's list is expected to preselect.
            Host.Click(screen.content.GetComponentsInChildren<CharacterView>()[1].gameObject);
            Until(() => Nebula.Mmo.Games.SelectCharacterGame.selectedCharacterID == "c2");
            StoreCanvas store = OpenStore();
            string picked = null;
            // selectAction receives the chosen character when the select button is pressed; the
            // test records its id.
            var view = store.Create(StoreCanvas.StorePanelType.CharacterSelection,
                new CharacterSelectionView.Data { selectAction = c => picked = c.CharacterId }).GetComponent<CharacterSelectionView>();
            Until(() => view.content.GetComponentsInChildren<CharacterView>().Length == 2);
            var rows = view.content.GetComponentsInChildren<CharacterView>();
            // The list is fetched from the web with the account's game ref as game_ref, here
            // "ref-shopper" taken from the seeded rows.
            Assert.Equal("ref-shopper", Web.Backend.Requests.Last(r => r.Path == "/get_characters.php").Form["game_ref"]);
            Assert.Equal(new[] { "Orion", "Vega" }, rows.Select(r => r.characterNameText.text));
            Assert.Equal(new[] { "Humans", "Borguzands" }, rows.Select(r => r.characterRaceText.text));
            // Workshop values show as readable names, so H_Star becomes "Star" and
            // B_GroundEngineer becomes "Ground Engineer".
            Assert.Equal(new[] { "Star", "Ground Engineer" }, rows.Select(r => r.characterWorkshopText.text));
            Assert.Equal(new[] { "1", "2" }, rows.Select(r => r.characterLevelText.text));
            // Only the row of the server's choice, "c2", starts toggled on.
            Assert.Equal(new[] { false, true }, rows.Select(r => r.selectionToggle.isOn));
            Assert.Equal(string.Empty, view.errorText.text);

            // Clicking the first row and then select hands on "c1", so the user's pick overrides
            // the preselection.
            Host.Click(rows[0].gameObject);
            Host.Click(view.selectButton.gameObject);
            Assert.Equal("c1", picked);
        }

        [Fact]
        public void AWebErrorShowsTheUnexpectedEventAndNoRows()
        {
            StoreCanvas store = Store("offline");
            // The hosts are remapped after login, so only the panel's character request goes to
            // this address and is expected to fail.
            WebBackendStandIn.MapGameHosts("http://127.0.0.1:1");
            var view = store.Create(StoreCanvas.StorePanelType.CharacterSelection, new CharacterSelectionView.Data()).GetComponent<CharacterSelectionView>();
            // Waits for any error text, then expects the generic message and not a single row.
            Until(() => view.errorText.text.Length > 0);
            Assert.Contains("Something went wrong", view.errorText.text);
            Assert.Empty(view.content.GetComponentsInChildren<CharacterView>());
        }

        /// <summary>The in-app store the store scene shows.</summary>
        private static InapView InapStore(string login, bool portrait)
        {
            Store(login, portrait);
            return MainCanvas.Get.GetView(CanvasPanelType.InapView).GetComponent<InapView>();
        }

        /// <summary>
        /// Reads the "Name" text of every InapItemView under the named tab, in hierarchy order.
        /// </summary>
        private static string[] Names(string tab) => MainCanvas.Get.GetView(CanvasPanelType.InapView).transform.Find(tab).GetComponentsInChildren<InapItemView>()
            .Select(v => v.transform.Find("Name").GetComponent<Text>().text).ToArray();

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void TheInAppStoreShowsTheWebBalanceAndEachTabsProductsAndBuysNothing(bool portrait)
        {
            // Credits are keyed by "ref-" plus the login and held as a string; "250" is expected
            // to appear unchanged.
            Web.Start().Credits["ref-rich"] = "250";
            InapView view = InapStore("rich", portrait);
            Assert.Equal(portrait, view.name.Contains("Portrait"));
            Text credits = view.transform.Find("Credits").GetComponent<Text>();
            // The balance arrives from the web after the view opens, so the check polls.
            Until(() => credits.text == "250");
            Assert.Equal(new[] { "100 credits", "500 credits" }, Names("RealTab"));
            Assert.Equal("$0.99", view.transform.Find("RealTab").GetComponentInChildren<InapItemView>().transform.Find("PurchaseButton/Label").GetComponent<Text>().text);

            // Switching to the consumable tab deactivates the real-money tab object.
            Host.Click(view.transform.Find("Tabs/Consumable").gameObject);
            Assert.False(view.transform.Find("RealTab").gameObject.activeSelf);
            Assert.Equal(new[] { "Repair pack" }, Names("ConsumableTab"));

            // Takes a baseline of web requests and login and select-character operations, leaving
            // GetCharacters out of the count, so the purchase press can be shown to send nothing.
            int web = Web.Backend.Requests.Count, sent = Servers.Login.Received.Count + Servers.SelectCharacter.Received.Count(r => r.OperationCode != (byte)SelectCharacterOperationCode.GetCharacters);
            Host.Click(view.transform.Find("ConsumableTab").GetComponentInChildren<InapItemView>().transform.Find("PurchaseButton").gameObject);
            // After four frames both counts are unchanged.
            Frames(4);
            Assert.Equal(web, Web.Backend.Requests.Count);
            Assert.Equal(sent, Servers.Login.Received.Count + Servers.SelectCharacter.Received.Count(r => r.OperationCode != (byte)SelectCharacterOperationCode.GetCharacters));

            Host.Click(view.transform.Find("CloseButton").gameObject);
            Assert.False(MainCanvas.Get.Exists(CanvasPanelType.InapView));
        }

        [Fact]
        public void AnUnpaidOrFailedBalanceShowsZeroOrAQuestionMark()
        {
            // A balance that reads "error" is expected to show as "?".
            Web.Start().Credits["ref-broke"] = "error";
            Text credits = InapStore("broke", false).transform.Find("Credits").GetComponent<Text>();
            Until(() => credits.text == "?");
            // Destroy takes effect at the end of the frame in Unity, so a frame passes before Show
            // builds the view again.
            MainCanvas.Get.Destroy(CanvasPanelType.InapView);
            Frames(1);
            // Gives this account the default key's balance, which the reopened view is expected to
            // show as "0".
            Web.Backend.Credits["ref-broke"] = Web.Backend.Credits[WebBackendStandIn.DefaultKey];
            MainCanvas.Get.Show(CanvasPanelType.InapView);
            // The old Text belonged to the destroyed view, so it is fetched again from the new
            // one.
            credits = MainCanvas.Get.GetView(CanvasPanelType.InapView).transform.Find("Credits").GetComponent<Text>();
            Until(() => credits.text == "0");
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void TheAdButtonCountsFromTheLastAdAndOpensTheAdWindowWhichShowsNothing(bool portrait)
        {
            var last = System.DateTime.Now.AddMinutes(-10);
            // Stores the last ad time ten minutes back, in local time, as
            // year/month/day/hour/minute/second with a trailing slash; the timer is then expected
            // to read "10".
            PlayerPrefs.SetString(Nebula.Unity.UserSettings.kADSTime, $"{last.Year}/{last.Month}/{last.Day}/{last.Hour}/{last.Minute}/{last.Second}/");
            EnterWorld(portrait);
            // The toggle is clicked only when it is off, because clicking it while on would close
            // the HUD actions.
            if (!MainCanvas.Get.hud.toggle.isOn) Host.Click(MainCanvas.Get.hud.toggle.gameObject);
            var timer = MainCanvas.Get.hud.actions.adShow.GetComponent<Game.Utility.AdShowTimer>();
            Assert.Equal("10", timer.text.text);

            Host.Click(MainCanvas.Get.hud.actions.adShow.gameObject);
            Frames(1);
            var popup = MainCanvas.Get.transform.Find("AdsWindowPopup(Clone)");
            // AdsProvider.Calls logs every ads call in order; opening the window is expected to
            // show the banner and reset the timer to "0".
            Assert.Equal("ShowBanner:True", AdsProvider.Calls.Last());
            Assert.Equal("0", timer.text.text);
            Host.Click(popup.Find("CloseButton").gameObject);
            Frames(1);
            // A destroyed Unity object compares as false, so this asserts that the popup was
            // destroyed; closing it also hides the banner.
            Assert.False(popup);
            Assert.Equal("ShowBanner:False", AdsProvider.Calls.Last());
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void AtLevel5TheRatePromptShowsOnDockingAndFourStarsOpenTheStorePage(bool portrait)
        {
            EnterWorld(portrait);
            Assert.Null(Find<RateApp>());
            // Level 5 reaches the client as an UpdateCharacter event that carries the whole
            // character list under parameter 1.
            Servers.Characters[0]["level"] = 5;
            Servers.SelectCharacter.Push(new EventData { Code = (byte)Nebula.Mmo.Games.GameEventCodes.UpdateCharacter, Parameters = new ParameterDictionary {
                { 1, new Hashtable { { "selectedCharacterId", "id-Ara" }, { "characters", Servers.Characters.ToArray() } } } } });
            Until(() => Nebula.Mmo.Games.SelectCharacterGame.characterLevel == 5);
            // No prompt exists after entering the world; docking at the workshop makes it appear.
            InventoryTests.EnterWorkshop();
            Until(() => Find<RateApp>() != null);
            Assert.Equal(portrait, Find<RateApp>().name.Contains("Portrait"));
            // Four stars close the prompt and open the store page, which the host records as the
            // last opened URL.
            Host.Click(Find<RateApp>().transform.Find("Star4").gameObject);
            Until(() => Find<RateApp>() == null);
            Assert.Equal("https://play.google.com/store/apps/details?id=com.example.spacegame", Host.OpenedUrls.Last());
            // kFirstPass is expected to be written as 0; the -1 default would mean it was never
            // set.
            Assert.Equal(0, PlayerPrefs.GetInt(Nebula.Unity.UserSettings.kFirstPass, -1));
        }
    }
}
