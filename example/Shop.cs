using System.Collections.Generic;
using System.Linq;
using Common;
using ExitGames.Client.Photon;
using Nebula.Mmo.Games;
using Nebula.Mmo.Games.Strategies.Operations.SelectCharacter;
using ServerClientCommon;

namespace Nebula.Example
{
    /// <summary>
    /// The select-character server's trade with what a character holds: the auction's listings
    /// (shared by every character, ten a page of those the filters pass, newest first; a trader's two to start with), each
    /// character's store (credits, PvP points, its listings, the consumables on sale), sales to
    /// the vendor at the game server's prices, consumables for credits and the PvP store's offers
    /// for PvP points. A reply says whether the request passed (148); what changed follows as the
    /// cargo's event or the station's reply, or is asked for again by the client.
    /// </summary>
    public partial class Holds
    {
        private const int StoreSlots = 10;
        private const int PageSize = 10;
        private static readonly List<Hashtable> Auction = new List<Hashtable>();
        private static int listed;

        /// <summary>What the vendor pays for one object by kind and colour.</summary>
        private static readonly Hashtable[] VendorPrices = {
            new Hashtable { { "type", (byte)InventoryObjectType.Material }, { "color", (byte)ObjectColor.NONE }, { "price", 7 } },
            new Hashtable { { "type", (byte)InventoryObjectType.Weapon }, { "color", (byte)ObjectColor.GREEN }, { "price", 120 } } };

        private static readonly Hashtable[] Consumables = {
            new Hashtable { { "id", "bomb_fmj" }, { "type", (byte)InventoryObjectType.CONSUMABLE_BOMB_FMJ }, { "count", 5 }, { "price", 100 } },
            new Hashtable { { "id", "grenade_repair" }, { "type", (byte)InventoryObjectType.CONSUMABLE_GRENADE_REPAIR }, { "count", 1 }, { "price", 8000 } } };

        private static readonly Hashtable[] PvpOffers = {
            new Hashtable { { "type", "pvp_weapon" }, { "object_type", (byte)InventoryObjectType.Weapon }, { "price", 300 } },
            new Hashtable { { "type", "pvp_cm" }, { "object_type", (byte)InventoryObjectType.Module }, { "slot_type", (byte)ShipModelSlotType.MID }, { "price", 5 } } };

        private int pvpPoints = 10;

        private static void AnswerTrade()
        {
            Auction.Clear();
            listed = 0;
            List("trader", "trader-1", Weapon("auc-w", (byte)Workshop.H_Star, 2, 15f), 1, 250, 2 * 86400);
            List("trader", "trader-1", Obj(InventoryObjectType.Material, "CM0002"), 4, 40, 3600);
            var sc = Servers.SelectCharacter;
            sc.Answer((byte)SelectCharacterOperationCode.GetAuctionItems, request => Servers.Reply(request, 136,
                Page((int)request.Parameters[(byte)ParameterCode.Page], (object[])request.Parameters[(byte)ParameterCode.Filters])));
            sc.Answer((byte)SelectCharacterOperationCode.BuyProduct, request => Of(Servers.Pilot(request)).Buy(request));
            sc.Answer((byte)SelectCharacterOperationCode.PutToAuction, request => Of(Servers.Pilot(request)).Put(request));
            sc.Answer((byte)SelectCharacterOperationCode.RemoveProduct, request => Of(Servers.Pilot(request)).Unlist(request));
            sc.Answer((byte)SelectCharacterOperationCode.SetNewPrice, request => Of(Servers.Pilot(request)).Reprice(request));
            sc.Answer((byte)SelectCharacterOperationCode.SellToNPC, request => Of(Servers.Pilot(request)).SellToVendor(request));
            sc.Answer((byte)SelectCharacterOperationCode.BuyConsumableItem, request => Of(Servers.Pilot(request)).BuyConsumable(request));
            sc.Answer((byte)SelectCharacterOperationCode.GetPvpStore, request => Servers.Reply(request, 136, new Hashtable { { "items", PvpOffers.Select(o => (object)Copy(o)).ToArray() } }));
            sc.Answer((byte)SelectCharacterOperationCode.BuyPVPItem, request => Of(Servers.Pilot(request)).BuyPvp(request));
        }

        private static void List(string login, string character, Hashtable info, int count, int price, long age)
        {
            Auction.Insert(0, new Hashtable { { "store_item_id", "lot" + ++listed }, { "login", login }, { "character", character }, { "object", info },
                { "count", count }, { "price", price }, { "time", CommonUtils.SecondsFrom1970() - age } });
        }

        private static Hashtable Page(int page, object[] filters)
        {
            lock (All) return new Hashtable { { "page", page }, { "items", Auction.Where(l => Passes(l, filters.Cast<Hashtable>()))
                .OrderByDescending(l => (long)l["time"]).Skip(page * PageSize).Take(PageSize).Select(Listing).ToArray() } };
        }

        /// <summary>A listing passes when it meets one filter of each kind set; an object type filter's number is the object's kind (the filter toggles give weapons 0, modules 1).</summary>
        private static bool Passes(Hashtable lot, IEnumerable<Hashtable> filters)
        {
            var info = (Hashtable)lot["object"];
            return filters.GroupBy(f => (byte)f["type"]).All(kind => kind.Any(f =>
            {
                switch ((AuctionFilterType)kind.Key)
                {
                    case AuctionFilterType.ObjectType: return (byte)info["type"] == (byte)f["object_type"];
                    case AuctionFilterType.Color: return (byte)info["color"] == (byte)f["color"];
                    case AuctionFilterType.Workshop: return Equals(info["workshop"], f["workshop"]);
                    case AuctionFilterType.Price: return (int)lot["price"] >= (int)f["min_price"] && (int)lot["price"] <= (int)f["max_price"];
                    default: return info["level"] is int level && level >= (int)f["min_level"] && level <= (int)f["max_level"];
                }
            }));
        }

        private static object Listing(Hashtable lot)
        {
            var copy = Copy(lot);
            copy.Remove("character");
            return copy;
        }

        private static Hashtable Lot(OperationRequest request)
        {
            return Auction.FirstOrDefault(l => (string)l["store_item_id"] == (string)request.Parameters[(byte)ParameterCode.ItemId]);
        }

        private static OperationResponse Passed(OperationRequest request, bool passed)
        {
            return Servers.Reply(request, 148, passed);
        }

        private List<Hashtable> Source(OperationRequest request)
        {
            return (InventoryType)(byte)request.Parameters[(byte)ParameterCode.InventoryType] == InventoryType.Station ? station : cargo;
        }

        /// <summary>Another's listing that the buyer's credits pay: the credits go to the seller, the object to the buyer's station.</summary>
        private OperationResponse Buy(OperationRequest request)
        {
            lock (All)
            {
                Hashtable lot = Lot(request);
                if (lot == null || (string)lot["character"] == id || credits < (int)lot["price"]) return Passed(request, false);
                Auction.Remove(lot);
                credits -= (int)lot["price"];
                if (All.TryGetValue((string)lot["character"], out var seller)) seller.credits += (int)lot["price"];
                Put(station, (Hashtable)lot["object"], (int)lot["count"]);
                PushStation();
                return Passed(request, true);
            }
        }

        /// <summary>A count of a stack of the cargo or station, not bound, goes to the auction at a price of 1..100000 while the store has a free slot.</summary>
        private OperationResponse Put(OperationRequest request)
        {
            var itemId = (string)request.Parameters[(byte)ParameterCode.ItemId];
            var count = (int)request.Parameters[(byte)ParameterCode.Count];
            var price = (int)request.Parameters[(byte)ParameterCode.Price];
            lock (All)
            {
                List<Hashtable> from = Source(request);
                Hashtable info = Find(from, itemId);
                if (info == null || (bool)info["binded"] || price < 1 || price > 100000 || Count(from, itemId) < count || Listings().Count() >= StoreSlots) return Passed(request, false);
                Take(from, itemId, count);
                List(login, id, info, count, price, 0);
                if (from == station) PushStation(); else PushCargo();
                return Passed(request, true);
            }
        }

        private IEnumerable<Hashtable> Listings()
        {
            return Auction.Where(l => (string)l["character"] == id);
        }

        /// <summary>An own listing comes off the auction back to the station.</summary>
        private OperationResponse Unlist(OperationRequest request)
        {
            lock (All)
            {
                Hashtable lot = Lot(request);
                if (lot == null || (string)lot["character"] != id) return Passed(request, false);
                Auction.Remove(lot);
                Put(station, (Hashtable)lot["object"], (int)lot["count"]);
                PushStation();
                return Passed(request, true);
            }
        }

        private OperationResponse Reprice(OperationRequest request)
        {
            var price = (int)request.Parameters[(byte)ParameterCode.Price];
            lock (All)
            {
                Hashtable lot = Lot(request);
                if (lot == null || (string)lot["character"] != id || price < 1 || price > 100000) return Passed(request, false);
                lot["price"] = price;
                return Passed(request, true);
            }
        }

        /// <summary>The vendor of the game server named buys a count of a stack at its price for the kind and colour.</summary>
        private OperationResponse SellToVendor(OperationRequest request)
        {
            var itemId = (string)request.Parameters[(byte)ParameterCode.ItemId];
            var count = (int)request.Parameters[(byte)ParameterCode.Count];
            lock (All)
            {
                List<Hashtable> from = Source(request);
                Hashtable info = Find(from, itemId);
                Hashtable price = info == null ? null : VendorPrices.FirstOrDefault(p => (byte)p["type"] == (byte)info["type"] && (byte)p["color"] == (byte)info["color"]);
                if ((string)request.Parameters[(byte)ParameterCode.ServerId] != Servers.GameServerId || price == null || Count(from, itemId) < count) return Passed(request, false);
                Take(from, itemId, count);
                credits += (int)price["price"] * count;
                if (from == station) PushStation(); else PushCargo();
                return Passed(request, true);
            }
        }

        /// <summary>A consumable on sale for the credits it costs; its pack goes to the cargo and the purchase is told as its event.</summary>
        private OperationResponse BuyConsumable(OperationRequest request)
        {
            lock (All)
            {
                Hashtable offer = Consumables.FirstOrDefault(c => (string)c["id"] == (string)request.Parameters[(byte)ParameterCode.ItemId]);
                if (offer == null || credits < (int)offer["price"]) return Passed(request, false);
                credits -= (int)offer["price"];
                Put(cargo, Obj((InventoryObjectType)(byte)offer["type"], (string)offer["id"]), (int)offer["count"]);
                PushCargo();
                Servers.SelectCharacter.Push(Generic(SelectCharacterGenericEventSubCode.ConsumableProductPurchased, new Hashtable { { (byte)ParameterKey.DirectPurchaseRunning, true } }));
                return Passed(request, true);
            }
        }

        /// <summary>A race's points: the PvP points its pilots hold.</summary>
        public static int RacePoints(Race race)
        {
            return Servers.Characters.Where(c => (byte)c["race"] == (byte)race).Sum(c => Of(c).pvpPoints);
        }

        /// <summary>A PvP store offer for its points, into a cargo with a free slot; the new points and the purchase's status follow as events.</summary>
        private OperationResponse BuyPvp(OperationRequest request)
        {
            lock (All)
            {
                Hashtable offer = PvpOffers.FirstOrDefault(o => (string)o["type"] == (string)request.Parameters[(byte)ParameterCode.ItemId]);
                RPCErrorCode error = offer == null ? RPCErrorCode.PvpShopItemDontExists : cargo.Count >= CargoSlots ? RPCErrorCode.FullInventory
                    : pvpPoints < (int)offer["price"] ? RPCErrorCode.LOW_PVP_EXP_FOR_PERFORM_COMMAND : RPCErrorCode.Ok;
                if (error == RPCErrorCode.Ok)
                {
                    pvpPoints -= (int)offer["price"];
                    Put(cargo, (byte)offer["object_type"] == (byte)InventoryObjectType.Weapon ? Weapon("pvp-w" + pvpPoints, workshop, 1, 20f)
                        : Obj(InventoryObjectType.Module, "pvp-m" + pvpPoints, "slot", offer["slot_type"], "workshop", workshop, "level", 1, "template", "Ships/" + (Workshop)workshop + "/cm2"), 1);
                    PushCargo();
                    Servers.SelectCharacter.Push(Generic(SelectCharacterGenericEventSubCode.PlayerPvpPointsUpdated, new Hashtable { { (byte)ParameterKey.PlayerPvpPoints, pvpPoints } }));
                    Servers.SelectCharacter.Push(Generic(SelectCharacterGenericEventSubCode.PvpStorePurhaseStatusReceived, new Hashtable { { (byte)ParameterKey.ErrorCode, (int)error } }));
                }
                return Servers.Reply(request, 148, (int)error);
            }
        }

        internal static EventData Generic(SelectCharacterGenericEventSubCode code, Hashtable data)
        {
            return new EventData { Code = (byte)GameEventCodes.Generic, Parameters = new ParameterDictionary {
                { (byte)ParameterKey.SubCode, (int)code }, { (byte)ParameterKey.AdditionalData, data } } };
        }
    }
}
