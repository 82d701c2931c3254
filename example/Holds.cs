/*
 * Keeps what each character holds in memory and answers the game and select-character requests
 * that read or change it. A character's holds are created on first use by Of from the pilot table
 * and kept in the static All dictionary by character id. Answer registers the request handlers,
 * and Exec dispatches the ExecAction requests by their action name. Every hold is a list of
 * stacks, each a table of "info" (the object table) and "count", and stacks merge by the info's
 * id. Each change runs under lock(All), which also guards Containers. Replies and events carry
 * tables made by Copy rather than the stored ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using ExitGames.Client.Photon;
using Nebula.Client.PassiveBonuses;
using Nebula.Client.Res;
using Nebula.Mmo.Games;
using Nebula.Mmo.Games.Strategies.Events;
using Nebula.Mmo.Games.Strategies.Operations.SelectCharacter;
using ServerClientCommon;

namespace Nebula.Example
{
    /// <summary>
    /// What each character holds, kept in the example's memory: the ship's cargo, the station hold,
    /// the bank, the fitted modules and weapon, the passive bonuses, credits and PvP points. The
    /// game server's actions (ExecAction) and its containers, and the select-character server's
    /// bank, store and mail operations change them as the requests say; a reply carries what changed,
    /// the cargo goes out as its event and the station, changed by another server, as its reply. Bank slots are priced and passive bonuses cost as the
    /// game's own tables say.
    /// </summary>
    public partial class Holds
    {
        /// <summary>
        /// Limits the number of stacks in the cargo, not the number of items. Move needs a free
        /// slot only for a new stack, while TakeFromContainer refuses whenever the cargo already
        /// has this many stacks.
        /// </summary>
        private const int CargoSlots = 20;
        private const int StationSlots = 50;
        /// <summary>
        /// Slots added to the bank by each BuyBankSlots that succeeds.
        /// </summary>
        private const int BankSlotsBought = 10;
        /// <summary>
        /// Holds by character id. Its lock also guards Containers and every character's stack
        /// lists.
        /// </summary>
        private static readonly Dictionary<string, Holds> All = new Dictionary<string, Holds>();
        /// <summary>
        /// The content of chests and asteroids by object id. It is created on the first request for
        /// an id and kept until Clear.
        /// </summary>
        private static readonly Dictionary<string, List<Hashtable>> Containers = new Dictionary<string, List<Hashtable>>();

        private readonly string id, login;
        private readonly byte race;
        private readonly byte workshop;
        private readonly List<Hashtable> cargo = new List<Hashtable>();
        private readonly List<Hashtable> station = new List<Hashtable>();
        private readonly List<Hashtable> bank = new List<Hashtable>();
        private readonly Hashtable model;
        private readonly Dictionary<int, Hashtable> bonuses = new Dictionary<int, Hashtable>();
        private Hashtable weapon;
        /// <summary>
        /// Grows by BankSlotsBought with each purchase: 20, then 30, then 40. BankTable reports it
        /// as max_slots.
        /// </summary>
        private int bankSlots = 20;
        private int credits = 5000;

        /// <summary>A new character starts with a few things of each kind: its race's and another race's, fitting and not.</summary>
        private Holds(Hashtable pilot)
        {
            id = (string)pilot["characterId"];
            // The first four characters of gameRef are dropped without being checked, and a
            // gameRef shorter than that throws.
            login = ((string)pilot["gameRef"]).Substring("ref-".Length);
            race = (byte)pilot["race"];
            workshop = (byte)pilot["workshop"];
            // Cycles through three race values, so race 2 gives 0. The workshop has its lowest bit
            // flipped, so 4 gives 5 and 5 gives 4.
            byte otherRace = (byte)((race + 1) % 3);
            byte otherWorkshop = (byte)(workshop ^ 1);
            model = Servers.ShipModel(pilot);
            ((Hashtable)model["cb"])["skill"] = 0x3E9;
            weapon = Weapon("w-fit", workshop, 1, 10f);
            Put(cargo, Obj(InventoryObjectType.Material, "CM0001"), 5);
            Put(cargo, Obj(InventoryObjectType.NebulaElement, "NE01"), 6);
            // Structures carry an int "race" that Build compares with the character's race. The
            // fortification gets otherRace, so building it returns INVALID_RACE.
            Put(cargo, Obj(InventoryObjectType.Outpost, "outpost1", "race", (int)race), 1);
            Put(cargo, Obj(InventoryObjectType.Fortification, "fort1", "race", (int)otherRace), 1);
            Put(cargo, Obj(InventoryObjectType.Turret, "turret1", "race", (int)race), 1);
            Put(cargo, Obj(InventoryObjectType.RepairKit, "kit1"), 5);
            Put(cargo, Obj(InventoryObjectType.RepairPatch, "patch1"), 1);
            Put(cargo, Obj(InventoryObjectType.PersonalBeacon, "beacon1"), 1);
            Put(cargo, Obj(InventoryObjectType.UpgradeBonus, "bonus1"), 1);
            Put(cargo, Obj(InventoryObjectType.FortRank, "fortup1"), 1);
            Put(cargo, Obj(InventoryObjectType.MiningStation, "station1", "race", (int)race), 1);
            // Three station weapons that differ in workshop or level, plus the fitted one made
            // above.
            Put(station, Weapon("w-own", workshop, 1, 12f), 1);
            Put(station, Weapon("w-other", otherWorkshop, 1, 14f), 1);
            Put(station, Weapon("w-high", workshop, 10, 30f), 1);
            // Its "hp" of 50 counts toward max_health in PushStats once EquipModule fits it.
            Put(station, Obj(InventoryObjectType.Module, "m-cm", "slot", (byte)ShipModelSlotType.MID, "workshop", workshop, "level", 1,
                "template", "Ships/" + (Workshop)workshop + "/cm2", "hp", 50f), 1);
            // s-ok needs 3 CM0001 and the cargo holds 5, so Craft succeeds. s-short needs 4
            // CM0002, but the station holds 1 and the cargo none, so it returns DONT_ENOUGH_ITEMS.
            Put(station, Scheme("s-ok", "CM0001", 3), 1);
            Put(station, Scheme("s-short", "CM0002", 4), 1);
            Put(station, Obj(InventoryObjectType.Material, "CM0002"), 1);
            Put(station, Obj(InventoryObjectType.Equipment, "eq1"), 5);
            // ToMail refuses any request that names this bound item.
            Put(station, Obj(InventoryObjectType.Equipment, "eq-bound", "binded", true), 1);
            Put(bank, Obj(InventoryObjectType.Equipment, "eq2"), 2);
            // StartLearning accepts only bonus types present in this dictionary, and a new
            // character has only type 1, at tier 0.
            bonuses[1] = new Hashtable { { "type", 1 }, { "tier", 0 }, { "learning", false } };
        }

        /// <summary>Forgets every character's holds and the containers' content (a new start of the servers).</summary>
        public static void Clear()
        {
            lock (All)
            {
                All.Clear();
                Containers.Clear();
            }
        }

        public static Holds Of(Hashtable pilot)
        {
            lock (All)
            {
                var id = (string)pilot["characterId"];
                // Only the first call builds from the pilot table. Later calls return the stored
                // holds whatever race or workshop the table carries.
                if (!All.TryGetValue(id, out var holds)) All[id] = holds = new Holds(pilot);
                return holds;
            }
        }

        /// <summary>The answers of the game and select-character servers that read or change the holds.</summary>
        public static void Answer()
        {
            Servers.Game.Answer((byte)GameOperationCode.RequestContainer, RequestContainer);
            Servers.Game.Answer((byte)GameOperationCode.MoveAsteroidToInventory, OpenAsteroid);
            // Game-server requests act on the holds of Servers.GamePilot. Select-character
            // requests resolve the pilot from the request itself.
            Servers.Game.Answer((byte)GameOperationCode.AddFromContainer, request => Of(Servers.GamePilot).TakeFromContainer(request));
            Servers.SelectCharacter.Answer((byte)SelectCharacterOperationCode.MoveStationToBank, request => Of(Servers.Pilot(request)).MoveBank(request, true));
            Servers.SelectCharacter.Answer((byte)SelectCharacterOperationCode.MoveBankToStation, request => Of(Servers.Pilot(request)).MoveBank(request, false));
            Servers.SelectCharacter.Answer((byte)SelectCharacterOperationCode.RemoveBankItem, request => Of(Servers.Pilot(request)).RemoveBankItem(request));
            Servers.SelectCharacter.Answer((byte)SelectCharacterOperationCode.BuyBankMaxSlots, request => Of(Servers.Pilot(request)).BuyBankSlots(request));
            Servers.SelectCharacter.Answer((byte)SelectCharacterOperationCode.GetPlayerStore, request =>
            {
                Holds holds = Of(Servers.Pilot(request));
                // The bank goes out as a Generic event before the reply, which carries the store
                // under key 136.
                Servers.SelectCharacter.Push(new EventData { Code = (byte)GameEventCodes.Generic, Parameters = new ParameterDictionary {
                    { (byte)ParameterKey.SubCode, (int)SelectCharacterGenericEventSubCode.Bank }, { (byte)ParameterKey.AdditionalData, holds.BankTable() } } });
                lock (All) return Servers.Reply(request, 136, holds.Store());
            });
            AnswerTrade();
            AnswerMining();
        }

        public Hashtable ShipModel()
        {
            var copy = new Hashtable();
            // Each slot's module is deep-copied, so a change to the returned table leaves the
            // fitted modules alone.
            foreach (var slot in model.Keys) copy[slot] = Copy((Hashtable)model[slot]);
            return copy;
        }

        public Hashtable WeaponTable()
        {
            return new Hashtable { { "weapon", Copy(weapon) }, { "optimal_distance", 300f } };
        }

        /// <summary>An action of the pilot's ship: its reply names it and carries what changed (or an error code).</summary>
        internal OperationResponse Exec(OperationRequest request)
        {
            var action = (string)request.Parameters[(byte)ParameterCode.Action];
            // A missing or non-array parameter gives an empty array, and each action reads the
            // argument positions it expects.
            var args = request.Parameters[(byte)ParameterCode.Parameters] as object[] ?? new object[0];
            var result = new Hashtable();
            RPCErrorCode error = RPCErrorCode.Ok;
            // The whole switch runs under the lock, so the hold changes and the tables built from
            // them belong together.
            lock (All)
            {
                switch (action)
                {
                    case "GetStation":
                        result["station"] = StationTable();
                        PushStats();
                        break;
                    case "GetItemPrices":
                        result["prices"] = VendorPrices.Select(p => (object)Copy(p)).ToArray();
                        break;
                    case "MoveItemFromInventoryToStation":
                        // The item id is args[1] and the count is args[2]; args[0] is not read
                        // here.
                        error = Move(cargo, station, StationSlots, (string)args[1], (int)args[2]);
                        result["station"] = StationTable();
                        break;
                    case "MoveItemFromStationToInventory":
                        error = Move(station, cargo, CargoSlots, (string)args[1], (int)args[2]);
                        result["station"] = StationTable();
                        break;
                    case "DestroyInventoryItem":
                        // An inventory type of Ship in args[0] selects the cargo, and any other
                        // value selects the station. The id is args[2] and the count is args[3].
                        error = Take((InventoryType)(byte)args[0] == InventoryType.Ship ? cargo : station, (string)args[2], (int)args[3]) == null ? RPCErrorCode.OBJECT_NOT_FOUND : RPCErrorCode.Ok;
                        result["station"] = StationTable();
                        break;
                    case "EquipWeapon":
                        error = EquipWeapon((string)args[1]);
                        result["station"] = StationTable();
                        result["weapon"] = WeaponTable();
                        break;
                    case "EquipModuleFromHoldToShip":
                        error = EquipModule((string)args[0]);
                        result["station"] = StationTable();
                        result["ship_model"] = ShipModel();
                        break;
                    case "TransformInventoryObjectAndMoveToStationHold":
                        error = Craft((string)args[1]);
                        result["station"] = StationTable();
                        break;
                    case "MakeOutpostFromItem":
                    case "MakeFortificationFromItem":
                    case "MakeTurretFromItem":
                        error = Build((string)args[0]);
                        break;
                    case "ApplyRepairKit":
                    case "ApplyRepairPatch":
                    case "CreatePersonalBeacon":
                        // These actions take one item, whose id is args[0], from the cargo.
                        error = Take(cargo, (string)args[0], 1) == null ? RPCErrorCode.OBJECT_NOT_FOUND : RPCErrorCode.Ok;
                        break;
                    case "ApplyUpgradeToFortification":
                    case "ApplyUpgradeToOutpost":
                        // For upgrades the item id is args[1], not args[0].
                        error = Take(cargo, (string)args[1], 1) == null ? RPCErrorCode.OBJECT_NOT_FOUND : RPCErrorCode.Ok;
                        break;
                    case "GetPassiveBonuses":
                        result["passive_bonuses"] = Bonuses();
                        break;
                    case "StartLearning":
                        error = StartLearning((int)args[0]);
                        result["passive_bonuses"] = Bonuses();
                        break;
                    default:
                        // An unknown action returns null from inside the lock, so no cargo event
                        // is pushed for it.
                        return null;
                }
                // Every known action pushes the cargo, including those that failed or did not
                // touch it.
                PushCargo();
            }
            // On error, the tables built above are replaced by the error code alone. Pushed
            // events, such as the stats from EquipModule, have already gone out.
            if (error != RPCErrorCode.Ok) result = new Hashtable { { (byte)ParameterCode.ErrorCode, (int)error } };
            return new OperationResponse { Parameters = new ParameterDictionary { { (byte)ParameterCode.Action, action }, { (byte)ParameterCode.Result, result } } };
        }

        /// <summary>
        /// Mail attachments (id -> count) leave the station hold as stacks keyed by new ids; none
        /// leaves (null) unless the station holds each unbound at its count.
        /// </summary>
        internal Hashtable ToMail(Hashtable items, Func<string> newId)
        {
            lock (All)
            {
                // Every item is checked before any is taken, so either all attachments leave or
                // none does. Any missing id, bound item or count above what the station holds
                // fails the whole request.
                if (items.Keys.Cast<string>().Any(id => Find(station, id) == null || (bool)Find(station, id)["binded"] || Count(station, id) < (int)items[id])) return null;
                var attachments = new Hashtable();
                // newId is called once per item. The stack holds a copy of the info, so it shares
                // no table with a station stack that still holds some of the item.
                foreach (string id in items.Keys) attachments[newId()] = Stack(Copy(Take(station, id, (int)items[id])), (int)items[id]);
                // Mail arrives through the select-character server, so the game server's view of
                // the station is refreshed here.
                PushStation();
                return attachments;
            }
        }

        /// <summary>A mail attachment's stack goes into the station hold; a new stack needs a free slot.</summary>
        internal bool FromMail(Hashtable stack)
        {
            lock (All)
            {
                var info = (Hashtable)stack["info"];
                // An attachment whose id the station already holds merges into that stack without
                // a free slot.
                if (Find(station, (string)info["id"]) == null && station.Count >= StationSlots) return false;
                Put(station, info, (int)stack["count"]);
                PushStation();
                return true;
            }
        }

        private RPCErrorCode EquipWeapon(string id)
        {
            // The new weapon is taken before the old one is put back. With equal ids, the old one
            // merges into the remaining stack.
            Hashtable fitted = Take(station, id, 1);
            if (fitted == null) return RPCErrorCode.OBJECT_NOT_FOUND;
            Put(station, weapon, 1);
            weapon = fitted;
            return RPCErrorCode.Ok;
        }

        private RPCErrorCode EquipModule(string id)
        {
            Hashtable module = Take(station, id, 1);
            if (module == null) return RPCErrorCode.OBJECT_NOT_FOUND;
            // The slot byte indexes these five names: 0 gives "cb" and 2 gives "df". A byte of 5
            // or more throws.
            string slot = new[] { "cb", "cm", "df", "dm", "es" }[(byte)module["slot"]];
            // The module that was fitted in that slot goes back to the station hold.
            Put(station, (Hashtable)model[slot], 1);
            model[slot] = module;
            // Stats are pushed after the swap, so max_health includes the new module's hp.
            PushStats();
            return RPCErrorCode.Ok;
        }

        /// <summary>A scheme of the station becomes a module of its workshop there, the materials taken from the station first, then the cargo.</summary>
        private RPCErrorCode Craft(string schemeId)
        {
            Hashtable scheme = Find(station, schemeId);
            if (scheme == null) return RPCErrorCode.OBJECT_NOT_FOUND;
            var materials = (Hashtable)scheme["craft_materials"];
            // All materials are checked before any is taken, so a shortage leaves both holds
            // unchanged.
            if (materials.Keys.Cast<string>().Any(m => Count(station, m) + Count(cargo, m) < (int)materials[m])) return RPCErrorCode.DONT_ENOUGH_ITEMS;
            foreach (string material in materials.Keys)
            {
                // For s-ok, which needs 3 CM0001, the station holds 0, so fromStation is 0 and the
                // cargo gives all 3. Its 5 drop to 2.
                int fromStation = Math.Min(Count(station, material), (int)materials[material]);
                Take(station, material, fromStation);
                Take(cargo, material, (int)materials[material] - fromStation);
            }
            // The scheme is consumed only after its materials.
            Take(station, schemeId, 1);
            // The id is "crafted-" plus the scheme id, so crafting the same scheme twice stacks
            // the results. Workshop and level come from the scheme, and the slot is always CORE.
            Put(station, Obj(InventoryObjectType.Module, "crafted-" + schemeId, "slot", (byte)ShipModelSlotType.CORE, "workshop", scheme["workshop"], "level", scheme["level"],
                "template", "Ships/" + (Workshop)(byte)scheme["workshop"] + "/cb2"), 1);
            return RPCErrorCode.Ok;
        }

        /// <summary>A structure is built from the cargo only by its race.</summary>
        private RPCErrorCode Build(string id)
        {
            Hashtable item = Find(cargo, id);
            if (item == null) return RPCErrorCode.OBJECT_NOT_FOUND;
            // The race is compared only after the item is found, and a wrong race leaves the item
            // in the cargo.
            if ((int)item["race"] != race) return RPCErrorCode.INVALID_RACE;
            Take(cargo, id, 1);
            return RPCErrorCode.Ok;
        }

        /// <summary>Learning the next tier takes the nebula elements the bonus table asks for it.</summary>
        private RPCErrorCode StartLearning(int type)
        {
            // The bonus table is read anew on every call.
            ResPassiveBonusData data = new ResPassiveBonuses(ResXml.Root("passive_bonuses")).bonuses.FirstOrDefault(b => b.type == type);
            if (data == null || !bonuses.TryGetValue(type, out var bonus)) return RPCErrorCode.OBJECT_NOT_FOUND;
            int tier = (int)bonus["tier"];
            // The elements needed are those for the next tier, computed before any check fails.
            int need = data.CountElementsForTier(tier + 1);
            if ((bool)bonus["learning"]) return RPCErrorCode.LEARNING_ALREADY_STARTED;
            if (tier >= 100) return RPCErrorCode.MAX_TIER_REACHED;
            // The nebula elements come only from the cargo, never from the station.
            if (Count(cargo, data.nebulaElementID) < need) return RPCErrorCode.DONT_ENOUGH_ITEMS;
            Take(cargo, data.nebulaElementID, need);
            bonus["learning"] = true;
            bonus["learn_start"] = 0f;
            // The learning time grows with the tier: from tier 2 the next tier takes three
            // single-tier times. Nothing here advances progress or ends the learning.
            bonus["learn_end"] = data.timeToSingleTier * (tier + 1);
            bonus["progress"] = 0f;
            return RPCErrorCode.Ok;
        }

        private Hashtable Bonuses()
        {
            var table = new Hashtable();
            foreach (var bonus in bonuses) table[bonus.Key] = Copy(bonus.Value);
            return table;
        }

        /// <summary>
        /// A chest's content (a new chest holds two ore and a weapon), one item a stack, as the client counts each object
        /// table of the reply as one item; with the chest's id (135) and type (126).
        /// </summary>
        private static OperationResponse RequestContainer(OperationRequest request)
        {
            var id = (string)request.Parameters[(byte)ParameterCode.ItemId];
            // The reply echoes the chest's id and the type given in the request.
            var result = new Hashtable { { 135, id }, { 126, request.Parameters[(byte)ParameterCode.ItemType] } };
            lock (All)
            {
                // These initial stacks are used only the first time the id is seen. Later requests
                // list what earlier takes have left.
                List<Hashtable> content = Content(id, Stack(Obj(InventoryObjectType.Material, "CM0002"), 1), Stack(Obj(InventoryObjectType.Material, "CM0002"), 1),
                    Stack(Weapon("w-loot", (byte)Workshop.H_Star, 1, 9f), 1));
                // The keys are item0, item1 and so on, one per stack. A later take removes one of
                // the two CM0002 stacks.
                for (int i = 0; i < content.Count; i++) result["item" + i] = Copy((Hashtable)content[i]["info"]);
            }
            return Servers.Reply(request, (byte)ParameterCode.Result, result);
        }

        /// <summary>An asteroid opens with the ore it holds (146: error 205, id 73, type 74, content 181).</summary>
        private static OperationResponse OpenAsteroid(OperationRequest request)
        {
            var id = (string)request.Parameters[(byte)ParameterCode.ItemId];
            lock (All)
            {
                // Asteroids share Containers with chests, so an id seen before as a chest keeps
                // that chest's content.
                var content = Content(id, Stack(Obj(InventoryObjectType.Material, "CM0001"), 3));
                // The error is always Ok here, and the content goes out as stack copies.
                return Servers.Reply(request, 146, new Hashtable { { 205, (int)RPCErrorCode.Ok }, { 73, id }, { 74, request.Parameters[(byte)ParameterCode.ItemType] },
                    { 181, content.Select(s => (object)Stack(Copy((Hashtable)s["info"]), (int)s["count"])).ToArray() } });
            }
        }

        /// <summary>A stack of the container goes into the cargo; the reply names the container and the stack and carries what is left.</summary>
        private OperationResponse TakeFromContainer(OperationRequest request)
        {
            var id = (string)request.Parameters[(byte)ParameterCode.ItemId];
            var contentId = (string)request.Parameters[(byte)ParameterCode.ContentId];
            var result = new Hashtable { { (byte)ParameterCode.ItemId, id }, { (byte)ParameterCode.ItemType, request.Parameters[(byte)ParameterCode.ItemType] },
                { (byte)ParameterCode.ContentId, contentId } };
            lock (All)
            {
                List<Hashtable> content;
                // The stack is null when the container was never opened or none of its stacks has
                // the content id. The first match is taken.
                Hashtable stack = Containers.TryGetValue(id, out content) ? content.FirstOrDefault(s => (string)((Hashtable)s["info"])["id"] == contentId) : null;
                // A missing stack is reported before a full cargo.
                RPCErrorCode error = stack == null ? RPCErrorCode.OBJECT_NOT_FOUND : cargo.Count >= CargoSlots ? RPCErrorCode.ERROR_INVENTORY_SPACE : RPCErrorCode.Ok;
                result[(byte)ParameterCode.ErrorCode] = (int)error;
                if (error == RPCErrorCode.Ok)
                {
                    // content is non-null here, since a stack was found in it.
                    content.Remove(stack);
                    Put(cargo, (Hashtable)stack["info"], (int)stack["count"]);
                    // The reply carries what remains in the container after the removal.
                    result[(byte)ParameterCode.Content] = content.Select(s => (object)Stack(Copy((Hashtable)s["info"]), (int)s["count"])).ToArray();
                    PushCargo();
                }
            }
            return Servers.Reply(request, (byte)ParameterCode.Result, result);
        }

        private static List<Hashtable> Content(string id, params Hashtable[] initial)
        {
            // initial is used only when the id is new, and later calls ignore their arguments.
            if (!Containers.TryGetValue(id, out var content)) Containers[id] = content = initial.ToList();
            return content;
        }

        /// <summary>Station and bank trade stacks (by id and count); the reply carries the bank (136) and the station (Info).</summary>
        private OperationResponse MoveBank(OperationRequest request, bool toBank)
        {
            var id = (string)request.Parameters[(byte)ParameterCode.ItemId];
            var count = (int)request.Parameters[(byte)ParameterCode.Count];
            lock (All)
            {
                // Moving to the bank is limited by bankSlots, and moving to the station by
                // StationSlots.
                RPCErrorCode error = toBank ? Move(station, bank, bankSlots, id, count) : Move(bank, station, StationSlots, id, count);
                // Failures become a Fatal return code with the error's name as the debug message,
                // not an ErrorCode parameter as in Exec.
                if (error != RPCErrorCode.Ok) return new OperationResponse { ReturnCode = (short)ReturnCode.Fatal, DebugMessage = error.ToString() };
                var response = Servers.Reply(request, 136, BankTable());
                response.Parameters[(byte)ParameterCode.Info] = StationTable();
                return response;
            }
        }

        private OperationResponse RemoveBankItem(OperationRequest request)
        {
            lock (All)
            {
                // Take returns null when the bank has no such stack or fewer than the count.
                if (Take(bank, (string)request.Parameters[(byte)ParameterCode.ItemId], (int)request.Parameters[(byte)ParameterCode.Count]) == null)
                    return new OperationResponse { ReturnCode = (short)ReturnCode.Fatal, DebugMessage = "no such item" };
                return Servers.Reply(request, 136, BankTable());
            }
        }

        /// <summary>More bank slots for the price the bank prices table gives the bank's size; the store's new credits follow as its event.</summary>
        private OperationResponse BuyBankSlots(OperationRequest request)
        {
            lock (All)
            {
                // The price table is read on every purchase.
                var prices = new ResBankPrices(ResXml.Root("bank_prices"));
                // The price depends on the current size. None is offered once bankSlots reaches
                // maxCount.
                BankSlotPrice price = bankSlots < prices.maxCount ? prices.GetPriceForSlots(bankSlots) : null;
                if (price == null || credits < price.price) return new OperationResponse { ReturnCode = (short)ReturnCode.Fatal, DebugMessage = "can't buy slots" };
                // For example, with 20 slots and a price within the credits, the credits drop by
                // that price and the bank grows to 30 slots.
                credits -= price.price;
                bankSlots += BankSlotsBought;
                Servers.SelectCharacter.Push(new EventData { Code = (byte)GameEventCodes.UpdatePlayerStore, Parameters = new ParameterDictionary { { (byte)ParameterKey.Race, Store() } } });
                return Servers.Reply(request, 136, BankTable());
            }
        }

        private Hashtable Store()
        {
            return new Hashtable { { "credits", credits }, { "pvp_points", pvpPoints }, { "max_slots", StoreSlots }, { "items", Listings().Select(Listing).ToArray() },
                { "consumables", Consumables.Select(c => (object)Copy(c)).ToArray() } };
        }

        private Hashtable StationTable()
        {
            // The station hold goes under key 47 with StationSlots as its size.
            return new Hashtable { { 47, Hold(station, StationSlots) } };
        }

        private Hashtable BankTable()
        {
            return Hold(bank, bankSlots);
        }

        /// <summary>The station hold changed by another server's request: the game server sends it as a GetStation reply nobody asked for.</summary>
        private void PushStation()
        {
            // Sent without a request, in the shape of Exec's GetStation result, so the client
            // handles it as a station reply.
            Servers.Game.Reply(new OperationResponse { OperationCode = (byte)GameOperationCode.ExecAction, Parameters = new ParameterDictionary {
                { (byte)ParameterCode.Action, "GetStation" }, { (byte)ParameterCode.Result, new Hashtable { { "station", StationTable() } } } } });
        }

        private void PushCargo()
        {
            // The cargo goes out as an InventoryUpdated event with its stack copies.
            Servers.Game.Push(new EventData { Code = (byte)GameServerEventCode.InventoryUpdated, Parameters = new ParameterDictionary { { (byte)ParameterCode.Data, Hold(cargo, CargoSlots) } } });
        }

        /// <summary>The ship's combat figures: its base with the fitted modules' health and the weapon's damage.</summary>
        private void PushStats()
        {
            // Health is 1000 plus every fitted module's float "hp", and modules without one add 0.
            // Fitting m-cm in place of a module with no hp raises it by 50.
            float health = 1000f + model.Values.Cast<Hashtable>().Sum(m => m["hp"] is float hp ? hp : 0f);
            // Only the damage comes from the holds, taken from the fitted weapon; the other
            // figures are fixed.
            var stats = new Hashtable { { "max_health", health }, { "energy", 100f }, { "speed", 0.1f }, { "resist", 0.25f }, { "damage", weapon["damage"] },
                { "crit_chance", 0.05f }, { "crit_damage", 1.5f } };
            Servers.Game.Push(new EventData { Code = (byte)GameServerEventCode.Generic, Parameters = new ParameterDictionary {
                { (byte)ParameterCode.SubCode, (byte)CustomEventCode.UpdateCombatStats }, { (byte)ParameterCode.Data, stats } } });
        }

        private static Hashtable Hold(List<Hashtable> stacks, int slots)
        {
            // Stacks are copied so the sent list shares no table with the stored stacks.
            return new Hashtable { { "max_slots", slots }, { "items", stacks.Select(s => (object)Stack(Copy((Hashtable)s["info"]), (int)s["count"])).ToArray() } };
        }

        /// <summary>Moves a count of the stack; a new stack needs a free slot.</summary>
        private static RPCErrorCode Move(List<Hashtable> from, List<Hashtable> to, int slots, string id, int count)
        {
            Hashtable info = Find(from, id);
            // A missing stack and a count above what is held both return OBJECT_NOT_FOUND.
            if (info == null || Count(from, id) < count) return RPCErrorCode.OBJECT_NOT_FOUND;
            // A stack that merges into an existing one needs no free slot.
            if (Find(to, id) == null && to.Count >= slots) return RPCErrorCode.ERROR_INVENTORY_SPACE;
            Take(from, id, count);
            // The target stack receives the same info table as the source, so a partial move
            // leaves both holds sharing one table.
            Put(to, info, count);
            return RPCErrorCode.Ok;
        }

        private static Hashtable Find(List<Hashtable> stacks, string id)
        {
            // Returns the info of the first stack with the id, or null.
            return (Hashtable)stacks.FirstOrDefault(s => (string)((Hashtable)s["info"])["id"] == id)?["info"];
        }

        private static int Count(List<Hashtable> stacks, string id)
        {
            // Sums every stack with the id, giving 0 when there is none.
            return stacks.Where(s => (string)((Hashtable)s["info"])["id"] == id).Sum(s => (int)s["count"]);
        }

        /// <summary>Takes a count of the stack of the id (the whole stack goes at its count); null when it holds fewer.</summary>
        private static Hashtable Take(List<Hashtable> stacks, string id, int count)
        {
            Hashtable stack = stacks.FirstOrDefault(s => (string)((Hashtable)s["info"])["id"] == id);
            // A count of 0 takes nothing but still returns the info when a stack exists.
            if (stack == null || (int)stack["count"] < count) return null;
            stack["count"] = (int)stack["count"] - count;
            // An emptied stack is removed so that it frees its slot.
            if ((int)stack["count"] == 0) stacks.Remove(stack);
            return (Hashtable)stack["info"];
        }

        private static void Put(List<Hashtable> stacks, Hashtable info, int count)
        {
            Hashtable stack = stacks.FirstOrDefault(s => (string)((Hashtable)s["info"])["id"] == (string)info["id"]);
            // No slot limit is checked here; callers check before putting.
            if (stack == null) stacks.Add(Stack(info, count));
            else stack["count"] = (int)stack["count"] + count;
        }

        private static Hashtable Stack(Hashtable info, int count)
        {
            return new Hashtable { { "info", info }, { "count", count } };
        }

        private static Hashtable Obj(InventoryObjectType type, string id, params object[] pairs)
        {
            // Defaults come first and the pairs override them, so Weapon's GREEN replaces NONE. A
            // trailing unpaired value is ignored.
            var info = new Hashtable { { "id", id }, { "type", (byte)type }, { "color", (byte)ObjectColor.NONE }, { "binded", false } };
            for (int i = 0; i + 1 < pairs.Length; i += 2) info[pairs[i]] = pairs[i + 1];
            return info;
        }

        private static Hashtable Weapon(string id, byte workshop, int level, float damage)
        {
            return Obj(InventoryObjectType.Weapon, id, "workshop", workshop, "level", level, "template", "WP0001", "damage", damage, "optimal_distance", 300f,
                "crit_chance", 0.05f, "color", (byte)ObjectColor.GREEN);
        }

        private Hashtable Scheme(string id, string material, int count)
        {
            // Instance method because the scheme takes the character's own workshop.
            return Obj(InventoryObjectType.Scheme, id, "workshop", workshop, "level", 1, "craft_materials", new Hashtable { { material, count } }, "color", (byte)ObjectColor.BLUE);
        }

        private static Hashtable Copy(Hashtable table)
        {
            var copy = new Hashtable();
            // Nested Hashtables are copied recursively. Other values, arrays included, are shared
            // with the source.
            foreach (var key in table.Keys) copy[key] = table[key] is Hashtable inner ? Copy(inner) : table[key];
            return copy;
        }
    }
}
