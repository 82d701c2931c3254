using Common;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client.Auction
{
    /// <summary>
    /// Listings of objects of one quality colour. Key: "color" (ObjectColor).
    /// </summary>
    public class ColorFilter : AuctionFilter
    {
        public ObjectColor color { get; set; }

        public override AuctionFilterType filterType
        {
            get { return AuctionFilterType.Color; }
        }

        protected override void AddValues(Hashtable info)
        {
            info["color"] = (byte)color;
        }
    }
}
