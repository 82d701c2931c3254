using Common;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client.Auction
{
    /// <summary>
    /// Listings priced within a range; the auction holds one price range, so any two price
    /// filters stand for the same filter. Keys: "min_price", "max_price" (int).
    /// </summary>
    public class PriceFilter : AuctionFilter
    {
        public int minPrice { get; set; }
        public int maxPrice { get; set; }

        public override AuctionFilterType filterType
        {
            get { return AuctionFilterType.Price; }
        }

        protected override bool SameTarget(AuctionFilter other)
        {
            return true;
        }

        protected override void AddValues(Hashtable info)
        {
            info["min_price"] = minPrice;
            info["max_price"] = maxPrice;
        }
    }
}
