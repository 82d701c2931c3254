/*
 * End-to-end UI tests for the cargo, station and bank holds and the screens reached from the panel
 * hub, each run in landscape and, where theories pass true, portrait. Helpers drive the UI through
 * Host clicks and find views through MainCanvas, while the fake Servers push events and record
 * requests. Most tests follow one order: EnterWorld, then EnterWorkshop where station or bank
 * actions are needed, then OpenHub and Tab. Sent requests are checked through LastAction and Args,
 * and received changes through the Until conditions on row counts and texts. Expected values (5
 * iron ore, 5000 credits, ids such as "w-own") are the fake server's starting data, which several
 * tests depend on.
 */
using System.Linq;
using Common;
using ExitGames.Client.Photon;
using Nebula.Example;
using Nebula.Mmo.Games;
using Nebula.Mmo.Games.Strategies.Events;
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
    /// <summary>
    /// Every helper is static and reads the current canvas again on each call, so a view rebuilt
    /// after a tab switch or a server push is picked up; references held across a push (inventory,
    /// bank) rely on that view staying alive.
    /// </summary>
    public class InventoryTests : HostTest
    {
        /// <summary>
        /// Returns the panel root for a canvas panel type; callers take the component they need
        /// from it with GetComponent or GetComponentInChildren.
        /// </summary>
        private static GameObject View(CanvasPanelType type) => MainCanvas.Get.GetView(type);

        /// <summary>The HUD's actions, then the panel hub button: the hub opens on the cargo.</summary>
        internal static InventoryView OpenHub()
        {
            // The HUD toggle is clicked only when it is off, because clicking it while on would
            // close the HUD and hide the hub button clicked next.
            if (!MainCanvas.Get.hud.toggle.isOn) Host.Click(MainCanvas.Get.hud.toggle.gameObject);
            Host.Click(MainCanvas.Get.hud.actions.panelHubButton.gameObject);
            // The hub is ready only once the InventoryView exists and no WaitView is left over it;
            // returning earlier would hand tests a view that is still loading.
            Until(() => Find<InventoryView>() != null && !MainCanvas.Get.Exists(CanvasPanelType.WaitView));
            return Find<InventoryView>();
        }

        /// <summary>
        /// Single throws when no row or more than one row has the id, so callers use HasRow first
        /// wherever the row may be missing.
        /// </summary>
        private static InventoryItemView Row(string id) => Find<InventoryView>().content.GetComponentsInChildren<InventoryItemView>().Single(r => r.item.Object.Id == id);

        /// <summary>
        /// Any-based twin of Row for the Until conditions, where a missing row is an expected state
        /// and must not throw.
        /// </summary>
        private static bool HasRow(string id) => Find<InventoryView>().content.GetComponentsInChildren<InventoryItemView>().Any(r => r.item.Object.Id == id);

        /// <summary>The ship by the world's station taps its marker and enters by the menu over it.</summary>
        internal static void EnterWorkshop()
        {
            // The ship is placed at z = -300 near station-B1 before targeting, so the station is
            // in range of the pie menu whose first item enters it.
            Target(WorldObjectTests.Object(ItemType.station, "station-B1"), new Vector3(0f, 0f, -300f));
            Host.Click(WorldObjectTests.Menu("pie").items[0]);
            // Entry counts as done only when the workshop strategy is current, the loading scene
            // is gone and the HUD toggle is active again; OpenHub needs that toggle.
            Until(() => G.Game.CurrentStrategy == GameState.NebulaGameWorkshopEntered && !MainCanvas.Get.mLoadingScene && MainCanvas.Get.hud.toggle.gameObject.activeSelf);
        }

        /// <summary>
        /// Taps the row (first another one when it shows on without being the view's selection, as the newest station row
        /// does): its actions are the inventory's buttons, or in portrait those of the actions panel shown (its toggle opens it when none is).
        /// </summary>
        private static Button[] Actions(string id)
        {
            // One frame lets a list rebuilt by a previous push settle before its rows and
            // selection are read.
            Frames(1);
            var view = Find<InventoryView>();
            // Nothing is tapped when the row is already the selection, since tapping it again
            // could toggle it off.
            if (view.selected?.Object.Id != id)
            {
                // A row whose toggle is on without being the view's selection would turn off on a
                // tap; tapping any other row first clears it so the next tap selects the wanted
                // row.
                if (Row(id).toggle.isOn) Host.Click(view.content.GetComponentsInChildren<InventoryItemView>().First(r => r.item.Object.Id != id).gameObject);
                Host.Click(Row(id).gameObject);
            }
            // Landscape returns the inventory's own action buttons; only active ones count, so a
            // label missing for this item cannot be matched by Act.
            if (!(view is InventoryViewPortrait portrait)) return view.actions.buttons.Where(b => b.gameObject.activeInHierarchy).ToArray();
            // In portrait the actions live in a separate panel; the toggle is clicked only when
            // neither it is on nor the panel exists, since clicking again would close it.
            if (!portrait.actionsToggle.isOn && !MainCanvas.Get.Exists(CanvasPanelType.PortraitHudActionsView)) Host.Click(portrait.actionsToggle.gameObject);
            return View(CanvasPanelType.PortraitHudActionsView).GetComponent<HudActionsView>().buttons.Where(b => b.gameObject.activeInHierarchy).ToArray();
        }

        /// <summary>
        /// Text of every active action button of the row, used to assert which actions are offered.
        /// </summary>
        private static string[] Labels(string id) => Actions(id).Select(b => b.GetComponentInChildren<Text>().text).ToArray();

        /// <summary>Presses the row's action of that label.</summary>
        internal static void Act(string id, string label) => Host.Click(Actions(id).Single(b => b.GetComponentInChildren<Text>().text == label).gameObject);

        /// <summary>Taps a tab of the hub; its view replaces the last one.</summary>
        internal static void Tab(System.Func<PanelHubBase, Toggle> tab)
        {
            // The selector picks one toggle from the hub, for example hub.stationToggle; one frame
            // follows so the new tab's view replaces the old before Find is called.
            Host.Click(tab(Find<PanelHubBase>()).gameObject);
            Frames(1);
        }

        /// <summary>
        /// Picks one property row of a detail view by its key label such as "Damage:"; Single fails
        /// when the key is missing or repeated.
        /// </summary>
        private static PropertyView Property(DetailViewBase detail, string key) => detail.propertiesView.content.GetComponentsInChildren<PropertyView>().Single(p => p.keyText.text == key);

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void TheHoldsListTheServersItemsWithTheirDetails(bool portrait)
        {
            // Checks the cargo list, the item detail in the station and the bank header, in one
            // world session and in that order.
            EnterWorld(portrait);
            var inventory = OpenHub();
            Until(() => HasRow("CM0001"));
            var ore = Row("CM0001");
            // Iron ore CM0001 is a stack of 5 priced 7; the icon's sprite is named after the item
            // id, as the next assertion checks.
            Assert.Equal(new[] { "Iron ore", "Ore", "5", "7" }, new[] { ore.nameText.text, ore.typeText.text, ore.countText.text, ore.priceText.text });
            Assert.Equal(new[] { "CM0001", "Fortification upgrade", "Mining station" }, new[] { ore.iconImage.overrideSprite.name, Row("fortup1").typeText.text, Row("station1").typeText.text });
            Assert.All(inventory.content.GetComponentsInChildren<InventoryItemView>(), row => Assert.NotNull(row.iconImage.overrideSprite));
            // fort1's name is red while outpost1's stays white; the red-row theory further down
            // checks the rule behind the name colour.
            Assert.Equal(Color.red, Row("fort1").nameText.color);
            Assert.Equal(Color.white, Row("outpost1").nameText.color);
            // Space reads used/max slots: 11 of 20 in the cargo; the bank below reads 1/20.
            Assert.Equal("11/20", inventory.inventorySpaceText.text);
            Assert.Equal("5000", inventory.creditsCountText.text);
            // The hub is closed by its CloseButton child so EnterWorkshop starts from the bare
            // HUD.
            Host.Click(Find<PanelHubBase>().transform.Find("CloseButton").gameObject);

            EnterWorkshop();
            OpenHub();
            Tab(hub => hub.stationToggle);
            Until(() => HasRow("w-own"));
            inventory = Find<InventoryView>();
            // Landscape shows the detail inside the inventory on a row tap; portrait has no such
            // view and opens PortraitDetailView through the Details action, so detail is
            // reassigned there.
            DetailViewBase detail = Find<InventoryItemDetailView>();
            if (portrait)
            {
                Act("w-own", "Details");
                detail = View(CanvasPanelType.PortraitDetailView).GetComponentInChildren<DetailViewBase>();
            }
            else Host.Click(Row("w-own").gameObject);
            // w-own deals 12.0 damage, and +2.00 is shown as its difference in the detail.
            Assert.Equal(new[] { "12.0", "+2.00" }, new[] { Property(detail, "Damage:").valueText.text, Property(detail, "Damage:").valueDifferenceText.text });
            Assert.Equal("A ship's weapon", detail.descriptionText.text);
            if (portrait)
            {
                // The portrait detail panel must be closed first, or the inventory's Details
                // action for s-ok cannot be reached.
                Host.Click(View(CanvasPanelType.PortraitDetailView).transform.Find("Close").gameObject);
                Act("s-ok", "Details");
                detail = View(CanvasPanelType.PortraitDetailView).GetComponentInChildren<DetailViewBase>();
            }
            else Host.Click(Row("s-ok").gameObject);
            // The scheme s-ok needs 3 iron ore and the cargo holds 5, so its first material frame
            // reads "5/3".
            var material = detail.materials.views[0];
            Assert.True(material.gameObject.activeInHierarchy);
            Assert.Equal(new[] { "Iron ore", "5/3" }, new[] { material.nameText.text, material.countText.text });

            Host.Click(inventory.bankToggle.gameObject);
            Until(() => HasRow("eq2"));
            Assert.Equal("1/20", inventory.inventorySpaceText.text);
            // The bank's first slot purchase costs 1000 and is affordable with the 5000 credits
            // seen above, so the buy button is interactable.
            Assert.Equal("1000", inventory.buyBanlMaxSlotsView.priceText.text);
            Assert.True(inventory.buyBanlMaxSlotsView.buyButton.interactable);
        }

        /// <summary>
        /// The last ExecAction request the fake game server received; item moves, uses and crafts
        /// are all sent through that one operation code.
        /// </summary>
        private static OperationRequest LastAction() => Servers.Game.Received.Last(r => r.OperationCode == (byte)GameOperationCode.ExecAction);

        /// <summary>
        /// The positional arguments of an ExecAction request; callers compare them by index, so
        /// their order is part of what the tests check.
        /// </summary>
        private static object[] Args(OperationRequest request) => (object[])request.Parameters[(byte)ParameterCode.Parameters];

        /// <summary>The splitter opened for the stack: it offers 1 to the stack's count; the count chosen is sent.</summary>
        private static void Split(int max, int chosen)
        {
            // The splitter's slider runs from 1 to the stack size; for Split(5, 2) that is 1..5
            // with 2 chosen, so 2 items go and 3 stay.
            var splitter = View(CanvasPanelType.SplitterView).GetComponent<SplitterView>();
            Assert.Equal(new[] { 1f, max }, new[] { splitter.slider.minValue, splitter.slider.maxValue });
            splitter.slider.value = chosen;
            Host.Click(splitter.selectButton.gameObject);
        }

        internal static void Confirm(string text)
        {
            // The message box text is asserted before OK is pressed, so a wrong prompt fails here
            // and not at a later wait.
            var box = View(CanvasPanelType.MessageBox).GetComponent<MessageBoxView>();
            Assert.Equal(text, box.contentText.text);
            Host.Click(box.okButton.gameObject);
        }

        /// <summary>
        /// Returns null where the row is gone, so an Until comparing it with "3" simply stays false
        /// instead of throwing.
        /// </summary>
        internal static string Count(string id) => HasRow(id) ? Row(id).countText.text : null;

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ItemsMoveBetweenCargoStationAndBankAndAreDeleted(bool portrait)
        {
            // Runs one chain through the three holds; each step starts from the counts the
            // previous step left.
            EnterWorld(portrait);
            EnterWorkshop();
            OpenHub();
            Until(() => HasRow("patch1"));
            // patch1 is a single item, so no splitter opens and the request carries type, id and
            // count 1 at once.
            Act("patch1", "To station");
            Assert.Equal(new object[] { (byte)InventoryObjectType.RepairPatch, "patch1", 1 }, Args(LastAction()));
            Until(() => !HasRow("patch1"));
            Act("kit1", "To station");
            // kit1 is a stack of 5; choosing 2 leaves 3 in the cargo and puts 2 in the station,
            // which the station tab confirms next.
            Split(5, 2);
            Until(() => Count("kit1") == "3");

            Tab(hub => hub.stationToggle);
            Until(() => Count("kit1") == "2" && Count("patch1") == "1");
            Act("eq1", "To bank");
            // All 5 of eq1 go to the bank, so its row leaves the station list.
            Split(5, 5);
            Until(() => !HasRow("eq1"));
            Act("w-other", "Delete");
            // Deleting from the station asks for confirmation first; the request then starts with
            // the station hold type, unlike the cargo move above.
            Confirm("Delete the item?");
            Assert.Equal(new object[] { (byte)InventoryType.Station, (byte)InventoryObjectType.Weapon, "w-other", 1 }, Args(LastAction()));
            Until(() => !HasRow("w-other"));

            Host.Click(Find<InventoryView>().bankToggle.gameObject);
            // The bank now holds the 5 eq1 moved in plus the 2 eq2 it had.
            Until(() => Count("eq1") == "5" && Count("eq2") == "2");
            // eq2 is deleted from the bank with no Confirm call, and one of its 2 goes, leaving 1.
            Act("eq2", "Delete");
            Until(() => Count("eq2") == "1");
            Act("eq1", "To station");
            // Moving 3 of eq1's 5 to the station leaves 2 in the bank, and the station then shows
            // 3.
            Split(5, 3);
            Until(() => Count("eq1") == "2");
            Host.Click(Find<InventoryView>().stationToggle.gameObject);
            Until(() => Count("eq1") == "3");
        }

        /// <summary>
        /// The credits are pushed by the select-character server inside a hashtable stored under
        /// the Race key; views reading credits update from this event.
        /// </summary>
        private static void Credits(int credits) => Servers.SelectCharacter.Push(new EventData { Code = (byte)GameEventCodes.UpdatePlayerStore,
            Parameters = new ParameterDictionary { { (byte)ParameterKey.Race, new Hashtable { { "credits", credits } } } } });

        /// <summary>The station tab, then its bank sub-tab: the bank and the view offering more slots.</summary>
        private static InventoryView OpenBank()
        {
            // The bank is a sub-tab of the station tab; waiting for w-own makes sure the station
            // list is loaded before its bankToggle is clicked.
            Tab(hub => hub.stationToggle);
            Until(() => HasRow("w-own"));
            Host.Click(Find<InventoryView>().bankToggle.gameObject);
            // eq2 is a bank row, so its presence marks the bank list as loaded.
            Until(() => HasRow("eq2"));
            return Find<InventoryView>();
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void MoreBankSlotsAreBoughtForTheTablesPriceWhileCreditsLastUntilTheLargestBank(bool portrait)
        {
            EnterWorld(portrait);
            EnterWorkshop();
            OpenHub();
            // With 500 credits the 1000-credit purchase is unaffordable, so the price shows but
            // the button stays disabled.
            Credits(500);
            var bank = OpenBank().buyBanlMaxSlotsView;
            Assert.Equal("1000", bank.priceText.text);
            Assert.False(bank.buyButton.interactable);

            Credits(5000);
            // The tab is left and the bank opened again, and the buy view is read fresh from the
            // new panel after the 5000 credits are pushed.
            Tab(hub => hub.inventoryToggle);
            bank = OpenBank().buyBanlMaxSlotsView;
            Host.Click(bank.buyButton.gameObject);
            Confirm("Buy more bank slots for <color=orange>1000</color> credits?");
            // The purchase goes to the select-character server, not to the game server's
            // ExecAction.
            Assert.Equal((byte)SelectCharacterOperationCode.BuyBankMaxSlots, Servers.SelectCharacter.Received.Last().OperationCode);
            // Buying for 1000 leaves 5000 - 1000 = 4000 credits, the next price becomes 3000 and
            // the bank grows from 20 to 30 slots.
            Until(() => bank.priceText.text == "3000" && Find<InventoryView>().creditsCountText.text == "4000");
            Assert.Equal("1/30", Find<InventoryView>().inventorySpaceText.text);
            Host.Click(bank.buyButton.gameObject);
            Confirm("Buy more bank slots for <color=orange>3000</color> credits?");
            // The 3000 purchase leaves 4000 - 3000 = 1000 credits and hides the buy view, as no
            // larger bank is offered.
            Until(() => !bank.gameObject.activeSelf);
            Assert.Equal("1000", Find<InventoryView>().creditsCountText.text);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void AWeaponOrModuleOfTheStationIsFittedAfterTheProgressWhenLevelAndWorkshopAllow(bool portrait)
        {
            EnterWorld(portrait);
            EnterWorkshop();
            OpenHub();
            // In the cargo, kit1 offers "To station" rather than Equip.
            Assert.Contains("To station", Labels("kit1"));
            Tab(hub => hub.stationToggle);
            Until(() => HasRow("w-own"));
            // w-high and w-other are refused locally with a message box; the following assertion
            // proves that neither sent an EquipWeapon request.
            Act("w-high", "Equip");
            Confirm("Your level is too low");
            Act("w-other", "Equip");
            Confirm("Another workshop's item");
            Assert.DoesNotContain(Servers.Game.Received, r => r.Parameters.TryGetValue((byte)ParameterCode.Action, out var a) && (string)a == "EquipWeapon");

            Act("w-own", "Equip");
            // Equipping shows a progress view reading "Please wait" before the weapon changes.
            var progress = Find<ActionProgressView>();
            Assert.Equal("Please wait", progress.ActionText.text);
            Until(() => GameData.instance.ship.Weapon.WeaponObject.Id == "w-own");
            // Weapon fitting sends the source hold and id; the module fitting below sends only the
            // module id.
            Assert.Equal(new object[] { (byte)InventoryType.Station, "w-own" }, Args(LastAction()));
            // Fitting moves w-own out of the station and w-fit into it.
            Until(() => HasRow("w-fit") && !HasRow("w-own"));

            Act("m-cm", "Equip");
            // The MID slot's prefab turns into cm2, matching the m-cm module just fitted.
            Until(() => GameData.instance.ship.ShipModel.SlotPrefabs()[ShipModelSlotType.MID] == "Ships/B_GroundEngineer/cm2");
            Assert.Equal(new object[] { "m-cm" }, Args(LastAction()));
            Until(() => HasRow("cmid-Ara"));
            // One frame is needed after the list update before the hangar ship's modules reflect
            // the new cm2 module.
            Frames(1);
            Assert.Contains(Find<HangarShip>().GetComponentsInChildren<StationShipModule>(), m => m.name == "Ships/B_GroundEngineer/cm2" && m.slotType == ShipModelSlotType.MID);
        }

        private static void PushGeneric(CustomEventCode code, string id, object data) => Servers.Game.Push(new EventData { Code = (byte)GameServerEventCode.Generic,
            Parameters = new ParameterDictionary { { (byte)ParameterCode.SubCode, (byte)code }, { (byte)ParameterCode.PersistentEntityId, id }, { (byte)ParameterCode.ItemType, (byte)ItemType.bot }, { (byte)ParameterCode.Data, data } } });

        /// <summary>The ship (where given) taps the object's marker and has it as its target.</summary>
        private static void Target(Item item, Vector3? at = null)
        {
            if (at != null) G.PlayerItem.View.transform.position = at.Value;
            Frames(2);
            Host.Click(WorldObjectTests.Marker(item).gameObject);
            Until(() => NetworkGame.player.Target.targetItem == item);
        }

        /// <summary>The server spawns an object in the pilot's world.</summary>
        private static Item Spawn(ItemType type, string id, float[] position, params Hashtable[] components)
        {
            var o = new Servers.WorldObject { World = "B1", Id = id, Type = type, Position = position, Size = 10f, Components = components };
            Servers.Objects.Add(o);
            Servers.Spawn(o);
            return WorldObjectTests.Object(type, id);
        }

        /// <summary>
        /// A fortification of the pilot's race out of the ship's range, targeted by the ship; its model is a construction site
        /// (a Construct over a part with a construction material).
        /// </summary>
        private static MeshRenderer Fortification()
        {
            var fort = Spawn(ItemType.bot, "fort-b", new[] { 0f, 0f, 1000f }, Servers.Component("OUTPOST"), Servers.Component("RACE", ("race", (byte)Race.Borguzands)),
                Servers.Component("MODEL", ("model", "Prefabs/Models/Fortification")));
            Target(fort);
            return fort.View.GetComponentInChildren<MeshRenderer>();
        }

        private static string LastActionName() => (string)LastAction().Parameters[(byte)ParameterCode.Action];

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void CargoItemsAreUsedInSpaceByThePilotsRaceAndTheSiteShowsItsConstruction(bool portrait)
        {
            EnterWorld(portrait);
            // The fortification is spawned and targeted before the hub opens, since "Use on
            // fortification" sends the target's id.
            var hull = Fortification();
            OpenHub();
            Until(() => HasRow("outpost1"));
            // fort1, whose name showed red in the first test, offers no Construct action.
            Assert.DoesNotContain("Construct", Labels("fort1"));
            // Each tuple is an item id, its action label and the action name sent; every use
            // closes the hub, so it is reopened before the next item.
            foreach (var (id, label, action) in new[] { ("outpost1", "Construct", "MakeOutpostFromItem"), ("turret1", "Construct", "MakeTurretFromItem"),
                ("kit1", "Use", "ApplyRepairKit"), ("patch1", "Use", "ApplyRepairPatch"), ("beacon1", "Set beacon", "CreatePersonalBeacon") })
            {
                Act(id, label);
                Assert.Equal(new object[] { action, id }, new[] { LastActionName(), Args(LastAction())[0] });
                Assert.False(MainCanvas.Get.Exists(CanvasPanelType.PanelHub));
                OpenHub();
                // Starting counts are 5 for kit1 and 1 for the others, so a changed count proves
                // the use went through.
                Until(() => Count(id) != (id == "kit1" ? "5" : "1"));
            }
            Act("fortup1", "Use on fortification");
            // The upgrade request carries the targeted fort-b first and the item fortup1 second.
            Assert.Equal(new object[] { "ApplyUpgradeToFortification", "fort-b", "fortup1" }, new[] { LastActionName(), Args(LastAction())[0], Args(LastAction())[1] });

            OpenHub();
            Act("bonus1", "Use");
            // Using the bonus item opens the passive bonuses view in place of the hub.
            Until(() => MainCanvas.Get.Exists(CanvasPanelType.PassiveBonusesView));
            Assert.False(MainCanvas.Get.Exists(CanvasPanelType.PanelHub));

            // The construct flag true shows the construction site material "Site"; false returns
            // the "Hull" material on the same renderer.
            PushGeneric(CustomEventCode.UnderConstructUpdated, "fort-b", true);
            Until(() => hull.material.name == "Site");
            PushGeneric(CustomEventCode.UnderConstructUpdated, "fort-b", false);
            Until(() => hull.material.name == "Hull");
        }

        /// <summary>
        /// An empty array stands in for the absent loot view, so Length checks work both before it
        /// opens and after it closes.
        /// </summary>
        private static InventoryItemSourceView[] Loot() => MainCanvas.Get.Exists(CanvasPanelType.InventorySourceView)
            ? View(CanvasPanelType.InventorySourceView).GetComponentsInChildren<InventoryItemSourceView>() : new InventoryItemSourceView[0];

        /// <summary>
        /// Matches any log text that contains the message, not only whole lines.
        /// </summary>
        private static bool Logged(string text) => MainCanvas.Get.logView.GetComponentsInChildren<Text>().Any(t => t.text.Contains(text));

        /// <summary>A chest or an asteroid by the ship: its marker targets it and the COLLECT of the menu over it opens the loot view.</summary>
        private static void Collect(Item item)
        {
            // Targeting happens first because the pie menu is anchored on the targeted object.
            Target(item);
            Host.Click(WorldObjectTests.Menu("pie").items[0]);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void AChestsOrAsteroidsContentIsTakenIntoTheCargoAndErrorsGoToTheLog(bool portrait)
        {
            EnterWorld(portrait);
            // The chest is spawned 30 units from the ship, close enough to collect.
            Collect(Spawn(ItemType.Chest, "chest1", new[] { 30f, 0f, 0f }));
            Until(() => Loot().Length == 3);
            var ore = Loot().First(r => r.item.Object.Id == "CM0002");
            Assert.Equal(new[] { "Titanium ore", "ore", "1" }, new[] { ore.nameText.text, ore.typeText.text, ore.countText.text });
            Host.Click(ore.gameObject);
            // Taking one row sends its content id, CM0002; the chest list drops from 3 to 2 and
            // the cargo gains 1.
            Assert.Equal("CM0002", Servers.Game.Received.Last().Parameters[(byte)ParameterCode.ContentId]);
            Until(() => Loot().Length == 2 && GameData.instance.inventory.ItemCount(InventoryObjectType.Material, "CM0002") == 1);

            // From here the fake server answers AddFromContainer with a TOO_FAR error code, so the
            // next take must fail.
            Servers.Game.Answer((byte)GameOperationCode.AddFromContainer, request => Servers.Reply(request, (byte)ParameterCode.Result,
                new Hashtable { { (byte)ParameterCode.ErrorCode, (int)RPCErrorCode.TOO_FAR } }));
            Host.Click(Loot()[0].gameObject);
            Until(() => Logged("The target is too far"));
            // A failed take keeps both rows in the loot view while the error goes to the log.
            Assert.Equal(2, Loot().Length);
            Holds.Answer();

            Collect(WorldObjectTests.Object(ItemType.asteroid, "asteroid-B1"));
            // The asteroid holds only CM0001, 3 of it.
            Until(() => Loot().Length == 1 && Loot()[0].item.Object.Id == "CM0001");
            Assert.Equal("3", Loot()[0].countText.text);
            Host.Click(Loot()[0].gameObject);
            Until(() => !MainCanvas.Get.Exists(CanvasPanelType.InventorySourceView));
            // Taking the asteroid's 3 iron ore onto the cargo's 5 gives 8, and the emptied loot
            // view closes.
            Assert.Equal(8, GameData.instance.inventory.ItemCount(InventoryObjectType.Material, "CM0001"));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ASchemeIsCraftedWhenTheStationAndCargoHoldItsMaterials(bool portrait)
        {
            EnterWorld(portrait);
            EnterWorkshop();
            OpenHub();
            Tab(hub => hub.stationToggle);
            Until(() => HasRow("s-short"));
            Act("s-short", "Craft");
            var craft = View(CanvasPanelType.SchemeCraftView).GetComponent<CraftView>();
            // s-short needs 4 titanium ore while 1 is held, so its count shows red, the second
            // material frame stays hidden and crafting is disabled.
            Assert.Equal(new[] { "Titanium ore", "1/4" }, new[] { craft.materialFrames[0].nameText.text, craft.materialFrames[0].countText.text });
            Assert.Equal(Color.red, craft.materialFrames[0].countText.color);
            Assert.False(craft.materialFrames[1].gameObject.activeSelf);
            Assert.False(craft.craftButton.interactable);
            Host.Click(craft.closeButton.gameObject);
            Assert.False(MainCanvas.Get.Exists(CanvasPanelType.SchemeCraftView));

            Act("s-ok", "Craft");
            craft = View(CanvasPanelType.SchemeCraftView).GetComponent<CraftView>();
            Assert.Equal("5/3", craft.materialFrames[0].countText.text);
            Host.Click(craft.craftButton.gameObject);
            // Crafting sends the scheme type and id with the transform-and-move-to-station action,
            // then shows "Crafting" progress.
            Assert.Equal(new object[] { "TransformInventoryObjectAndMoveToStationHold", (byte)InventoryObjectType.Scheme, "s-ok" }, new[] { LastActionName(), Args(LastAction())[0], Args(LastAction())[1] });
            Assert.Equal("Crafting", Find<ActionProgressView>().ActionText.text);
            Until(() => !MainCanvas.Get.Exists(CanvasPanelType.SchemeCraftView) && HasRow("crafted-s-ok") && !HasRow("s-ok"));
            // Crafting s-ok uses 3 of the 5 iron ore, leaving 2.
            Assert.Equal(2, GameData.instance.inventory.ItemCount(InventoryObjectType.Material, "CM0001"));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void TheShipScreenShowsThePilotTheStatsAndTheFittedModulesAndATappedModulesDetail(bool portrait)
        {
            EnterWorld(portrait);
            OpenHub();
            Tab(hub => hub.shipToggle);
            var ship = Find<ShipStats>();
            // The header joins login, the localized workshop name and the race with " / ".
            Assert.Equal("pilot / " + NRes.Get.strings.Workshop(Workshop.B_GroundEngineer) + " / Borguzands", ship.loginWorkshopRaceText.text);
            Assert.Equal(new[] { "Health:", "1000.0", "25%", "100", "10.0", "5.0%", "1.5", "10.0" }, new[] { ship.hp.key.text, ship.hp.value.text, ship.resist.value.text,
                ship.energy.value.text, ship.damage.value.text, ship.criticalHit.value.text, ship.criticalDamage.value.text, ship.speed.value.text });
            Assert.Equal("10", ship.pvpPointsText.text);
            // The weapon toggle's icon takes the GREEN item colour while an empty CB slot has the
            // NONE colour.
            Assert.Equal(Utils.ItemColor(ObjectColor.GREEN), ship.wToggle.GetComponentInChildren<WhiteWeaponImage>().GetComponent<Image>().color);
            Assert.Equal(Utils.ItemColor(ObjectColor.NONE), ship.cbToggle.image.color);

            Host.Click(ship.cmToggle.gameObject);
            // Tapping a fitted module opens the universal detail view with that module's
            // description and level.
            var detail = View(CanvasPanelType.UniversalItemDetailView).GetComponentInChildren<DetailViewBase>();
            Assert.Equal("A ship's module", detail.descriptionText.text);
            Assert.Equal("1", Property(detail, "Level:").valueText.text);
        }

        [Fact]
        public void TheHangarShowsTheShipOfItsModulesWhichTurnsOnADragAndTheCameraZoomsOnTheWheel()
        {
            EnterWorld();
            EnterWorkshop();
            Frames(1);
            var ship = Find<HangarShip>();
            // The five fitted modules are checked in slot-type order, each named with the ship's
            // prefab path.
            Assert.Equal(new[] { "cb", "cm", "df", "dm", "es" }.Select(slot => "Ships/B_GroundEngineer/" + slot),
                ship.GetComponentsInChildren<StationShipModule>().OrderBy(m => m.slotType).Select(m => m.name));

            Host.MoveMouse(new Vector3(300f, 200f, 0f));
            // A drag is mouse button down, a 10-pixel move to the right over one frame, then
            // release.
            Host.PressKey(KeyCode.Mouse0);
            Frames(1);
            Host.MoveMouse(new Vector3(310f, 200f, 0f));
            Frames(1);
            Host.ReleaseKey(KeyCode.Mouse0);
            // The expected yaw is 360 - 10 * Step * 20, so the ship turns the opposite way to the
            // drag by 20 * Step degrees per pixel.
            Assert.Equal(360f - 10f * Step * 20f, ship.transform.eulerAngles.y, 3);

            var camera = Find<HangarCamera>();
            float distance = Vector3.Distance(camera.transform.position, ship.transform.position);
            // The wheel axis is held at 4 for 4 frames, so the camera should close in by 4 * 4 *
            // Step units.
            Host.SetAxis("Mouse ScrollWheel", 4f);
            Frames(4);
            Host.SetAxis("Mouse ScrollWheel", 0f);
            Assert.Equal(distance - 4f * 4 * Step, Vector3.Distance(camera.transform.position, ship.transform.position), 3);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void TheSkillTreeShowsEachSlotsSkillsOfTheHomeWorkshopByLevelAndTheSelectedOnesDescription(bool portrait)
        {
            EnterWorld(portrait);
            OpenHub();
            Tab(hub => hub.skillsToggle);
            Until(() => Find<SkillLineView>() != null);
            var tree = Find<SkillLineView>();
            // Cells are found by path "SLOT/Llevel", such as "CORE/L5", under the tree.
            SkillView Cell(string slot, int level) => tree.transform.Find(slot + "/L" + level).GetComponent<SkillView>();
            Assert.Equal("Core", tree.transform.Find("CORE").GetComponent<ModuleTypeSkillView>().moduleNameText.text);
            // Installed, locked and unlocked cells show their status; the OUTER cell at level 1
            // shows none.
            Assert.Equal(new[] { "Installed", "Locked", "Unlocked", "" }, new[] { Cell("CORE", 1), Cell("CORE", 5), Cell("MID", 1), Cell("OUTER", 1) }.Select(c => c.skillStatus.text));
            // Colors per cell: orange for installed, grey for locked, white for unlocked, green
            // for OUTER level 1 and red for OUTER level 5.
            Assert.Equal(new[] { Utils.RGB(253, 150, 28), Utils.RGB(100, 100, 100), Color.white, Color.green, Color.red },
                new[] { Cell("CORE", 1), Cell("CORE", 5), Cell("MID", 1), Cell("OUTER", 1), Cell("OUTER", 5) }.Select(c => c.levelText.color));
            Assert.Equal("Lv 5", Cell("CORE", 5).levelText.text);

            Host.Click(Cell("CORE", 5).skillButton.gameObject);
            Assert.Equal("Raises the damage of the set", tree.selectedSkillDescription.text);
        }

        private static PassiveBonusView OpenPassiveBonuses()
        {
            OpenHub();
            Until(() => HasRow("bonus1"));
            Act("bonus1", "Use");
            // The view counts as ready only after overrideData is set, which comes with the
            // server's bonus data, since the texts are read from it.
            Until(() => Find<PassiveBonusView>() != null && Find<PassiveBonusView>().overrideData != null);
            return Find<PassiveBonusView>();
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void PassiveBonusesListTheirTierAndElementsAndLearnTheNextTier(bool portrait)
        {
            EnterWorld(portrait);
            var bonus = OpenPassiveBonuses();
            // Opening the bonuses view requests them with GetPassiveBonuses.
            Assert.Equal("GetPassiveBonuses", LastActionName());
            // At tier 0 the cargo holds 6 elements and the next tier needs 2, and learning takes
            // 1m 0s.
            Assert.Equal(new[] { "Hull plating", "0", "0.00%", "6 / 2", "1m 0s" }, new[] { bonus.bonusNameText.text, bonus.currentTierText.text,
                bonus.currentBonusText.text, bonus.elementsForNextTier.text, bonus.timeToNextTier.text });
            Assert.True(bonus.learnNextTierButton.interactable);

            Host.Click(bonus.learnNextTierButton.gameObject);
            // StartLearning sends the bonus type 1; the 2 elements are spent, leaving 4 of which 2
            // are needed.
            Assert.Equal(new object[] { "StartLearning", 1 }, new[] { LastActionName(), Args(LastAction())[0] });
            Until(() => bonus.overrideData.learningStarted && bonus.elementsForNextTier.text == "4 / 2");
            Assert.True(bonus.learningInProgressImage.gameObject.activeSelf);
            Assert.Equal("1m 0s", bonus.remainTimeText.text);
            Assert.False(bonus.learnNextTierButton.interactable);

            // Completion to tier 1 sets a 0.50% bonus; the next tier needs 4 elements, held 4, and
            // takes 2m 0s.
            PushGeneric(CustomEventCode.PAssiveBonusCompleted, "ref-pilot", new Hashtable { { "type", 1 }, { "tier", 1 } });
            Until(() => bonus.currentTierText.text == "1");
            Assert.Equal(new[] { "0.50%", "4 / 4", "2m 0s" }, new[] { bonus.currentBonusText.text, bonus.elementsForNextTier.text, bonus.timeToNextTier.text });
            Assert.True(bonus.learnNextTierButton.interactable);
        }

        /// <summary>Learning needs the world, the next tier's elements in the cargo, a tier under 100 and no learning under way.</summary>
        [Theory]
        [InlineData(0, false, 2, true, true)]
        [InlineData(0, false, 1, true, false)]
        [InlineData(2, false, 5, true, false)]
        [InlineData(100, false, 300, true, false)]
        [InlineData(99, false, 300, true, true)]
        [InlineData(3, true, 20, true, false)]
        [InlineData(0, false, 5, false, false)]
        public void TheLearnButtonAsksForTheWorldEnoughElementsATierUnderAHundredAndNoLearning(int tier, bool learning, int elements, bool inWorld, bool allowed)
        {
            // Rows read: tier 0 with 2 elements is allowed; 1 element falls short; 5 fall short at
            // tier 2; tier 100 is refused and 99 allowed; learning under way blocks; outside the
            // world the button is hidden.
            EnterWorld();
            var bonus = OpenPassiveBonuses();
            // Changing to world C1 is what the button's in-world check sees as being out of the
            // world.
            if (!inWorld) NetworkGame.ChangeWorld("C1", 10f);
            // The cargo is replaced by one stack of elements of the given count, so only the row's
            // element count is held.
            Servers.Game.Push(new EventData { Code = (byte)GameServerEventCode.InventoryUpdated, Parameters = new ParameterDictionary { { (byte)ParameterCode.Data, new Hashtable {
                { "max_slots", 20 }, { "items", new object[] { new Hashtable { { "info", new Hashtable { { "id", "NE01" }, { "type", (byte)InventoryObjectType.NebulaElement } } }, { "count", elements } } } } } } } });
            PushGeneric(CustomEventCode.PassiveBonusesUpdate, "ref-pilot", new Hashtable { { 1, new Hashtable { { "type", 1 }, { "tier", tier }, { "learning", learning } } } });
            // Both texts must reflect the pushed tier and element count before the button is
            // judged, else stale state would be asserted.
            Until(() => bonus.currentTierText.text == tier.ToString() && bonus.elementsForNextTier.text.StartsWith(elements + " / "));
            Assert.Equal(allowed, bonus.learnNextTierButton.gameObject.activeInHierarchy && bonus.learnNextTierButton.interactable);
            // Outside the world the button is not merely disabled but inactive.
            Assert.Equal(inWorld, bonus.learnNextTierButton.gameObject.activeSelf);
        }

        /// <summary>
        /// Builds an inventory payload of 20 slots; each stack's count comes from its info, falling
        /// back to 1 where the info has none.
        /// </summary>
        private static Hashtable Hold(params Hashtable[] infos) => new Hashtable { { "max_slots", 20 },
            { "items", infos.Select(info => (object)new Hashtable { { "info", info }, { "count", info["count"] ?? 1 } }).ToArray() } };

        /// <summary>
        /// A game-server InventoryUpdated event replaces the cargo with exactly these stacks.
        /// </summary>
        private static void PushCargo(params Hashtable[] infos) => Servers.Game.Push(new EventData { Code = (byte)GameServerEventCode.InventoryUpdated,
            Parameters = new ParameterDictionary { { (byte)ParameterCode.Data, Hold(infos) } } });

        /// <summary>A cargo row is marked red where the pilot can't use it: the level for a weapon above the pilot's, the icon for another workshop's weapon or scheme (a scheme above the level too), the name for another race's structure; the last reason decides a part.</summary>
        [Theory]
        [InlineData(InventoryObjectType.Weapon, 5, Workshop.B_GroundEngineer, Race.Borguzands, false, false, true)]
        [InlineData(InventoryObjectType.Weapon, 1, Workshop.H_Star, Race.Borguzands, true, false, false)]
        [InlineData(InventoryObjectType.Weapon, 5, Workshop.H_Star, Race.Borguzands, true, false, false)]
        [InlineData(InventoryObjectType.Weapon, 1, Workshop.B_GroundEngineer, Race.Borguzands, false, false, false)]
        [InlineData(InventoryObjectType.Scheme, 5, Workshop.B_GroundEngineer, Race.Borguzands, true, false, false)]
        [InlineData(InventoryObjectType.Scheme, 1, Workshop.H_Star, Race.Borguzands, true, false, false)]
        [InlineData(InventoryObjectType.Scheme, 1, Workshop.B_GroundEngineer, Race.Borguzands, false, false, false)]
        [InlineData(InventoryObjectType.Turret, 0, Workshop.H_Star, Race.Humans, false, true, false)]
        [InlineData(InventoryObjectType.Turret, 0, Workshop.H_Star, Race.Borguzands, false, false, false)]
        public void ACargoRowIsRedWhereThePilotsLevelWorkshopOrRaceDoesNotFit(InventoryObjectType type, int level, Workshop workshop, Race race,
            bool iconRed, bool nameRed, bool levelRed)
        {
            EnterWorld();
            OpenHub();
            // The pilot is a B_GroundEngineer of the Borguzands; level 5 is above the pilot's
            // level, while level 1 is not.
            PushCargo(new Hashtable { { "id", "x" }, { "type", (byte)type }, { "level", level }, { "workshop", (byte)workshop }, { "race", (int)race } });
            // CM0001 leaving proves the pushed cargo replaced the old one before the row is read.
            Until(() => HasRow("x") && !HasRow("CM0001"));
            var row = Row("x");
            // Only the three colours are compared, so weapon level 5 of another workshop passes
            // with the icon red and the level not.
            Assert.Equal(new[] { iconRed, nameRed, levelRed }, new[] { row.iconImage.color == Color.red, row.nameText.color == Color.red, row.levelText.color == Color.red });
        }

        /// <summary>A stack of up to three moves or goes one at a time; a larger one asks the splitter for the count, 1 to the stack, and moves that stack even when another row is selected meanwhile.</summary>
        [Theory]
        [InlineData(InventoryType.Ship, "To station", 3)]
        [InlineData(InventoryType.Ship, "To station", 4)]
        [InlineData(InventoryType.Ship, "Delete", 3)]
        [InlineData(InventoryType.Ship, "Delete", 4)]
        [InlineData(InventoryType.Bank, "To station", 3)]
        [InlineData(InventoryType.Bank, "To station", 4)]
        [InlineData(InventoryType.Bank, "Delete", 3)]
        [InlineData(InventoryType.Bank, "Delete", 4)]
        public void AStackOverThreeGoesThroughTheSplitterSmallerOnesOneAtATime(InventoryType hold, string label, int count)
        {
            EnterWorld();
            EnterWorkshop();
            OpenHub();
            // The same stack is placed either in the cargo, with a 9-stack y beside it, or in the
            // bank.
            var stack = new Hashtable { { "id", "x" }, { "type", (byte)InventoryObjectType.RepairKit }, { "count", count } };
            if (hold == InventoryType.Bank)
            {
                OpenBank();
                // Bank contents come from the select-character server's Generic event with the
                // Bank subcode, not from InventoryUpdated.
                Servers.SelectCharacter.Push(new EventData { Code = (byte)GameEventCodes.Generic, Parameters = new ParameterDictionary {
                    { (byte)ParameterKey.SubCode, (int)SelectCharacterGenericEventSubCode.Bank }, { (byte)ParameterKey.AdditionalData, Hold(stack) } } });
            }
            else PushCargo(stack, new Hashtable { { "id", "y" }, { "type", (byte)InventoryObjectType.RepairKit }, { "count", 9 } });
            Until(() => Count("x") == count.ToString());
            // The request count across both servers is taken before acting, so exactly one new
            // request can be checked.
            int sent = Servers.Game.Received.Count + Servers.SelectCharacter.Received.Count;
            Act("x", label);
            // Only the cargo's delete asks for confirmation; the bank's does not.
            if (label == "Delete" && hold == InventoryType.Ship) Confirm("Delete the item?");
            // Stacks of 4 open the splitter while stacks of 3 do not.
            Assert.Equal(count > 3, MainCanvas.Get.Exists(CanvasPanelType.SplitterView));
            // In the cargo, row y is tapped while the splitter is open, to prove the move keeps
            // the stack it was opened for.
            if (count > 3 && hold == InventoryType.Ship) Host.Click(Row("y").gameObject);
            if (count > 3) Split(count, 2);
            Assert.Equal(sent + 1, Servers.Game.Received.Count + Servers.SelectCharacter.Received.Count);
            // Bank moves go to the select-character server with a Count parameter; cargo moves
            // send the count as the last ExecAction argument.
            object moved = hold == InventoryType.Bank ? Servers.SelectCharacter.Received.Last().Parameters[(byte)ParameterCode.Count] : Args(LastAction()).Last();
            // With a splitter the 2 chosen are sent, with none just 1.
            Assert.Equal(count > 3 ? 2 : 1, moved);
            // The id sits just before the count, and it must still be x although y was tapped in
            // between.
            if (hold == InventoryType.Ship) Assert.Equal("x", Args(LastAction())[^2]);
        }
    }
}
