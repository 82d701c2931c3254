using Common;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client.Auction
{
    /// <summary>
    /// Listings of objects whose level is within a range; the auction holds one level range, so
    /// any two level filters stand for the same filter. Keys: "min_level", "max_level" (int).
    /// </summary>
    public class LevelFilter : AuctionFilter
    {
        public int minLevel { get; set; }
        public int maxLevel { get; set; }

        public override AuctionFilterType filterType
        {
            get { return AuctionFilterType.Level; }
        }

        protected override bool SameTarget(AuctionFilter other)
        {
            return true;
        }

        protected override void AddValues(Hashtable info)
        {
            info["min_level"] = minLevel;
            info["max_level"] = maxLevel;
        }
    }
}
