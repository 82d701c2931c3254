using Common;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client.Auction
{
    /// <summary>
    /// Listings of objects of one workshop. Key: "workshop" (Workshop).
    /// </summary>
    public class WorkshopFilter : AuctionFilter
    {
        public Workshop workshop { get; set; }

        public override AuctionFilterType filterType
        {
            get { return AuctionFilterType.Workshop; }
        }

        protected override void AddValues(Hashtable info)
        {
            info["workshop"] = (byte)workshop;
        }
    }
}
