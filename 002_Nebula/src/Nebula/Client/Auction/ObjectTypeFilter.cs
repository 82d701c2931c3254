/*
 * Narrows listings to one object kind. It keeps the default SameTarget, so two such filters are
 * equal only for the same kind, and ClientAuction can hold several at once.
 */
using Common;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client.Auction
{
    /// <summary>
    /// Listings of one object kind. Key: "object_type" (AuctionObjectType).
    /// </summary>
    public class ObjectTypeFilter : AuctionFilter
    {
        public AuctionObjectType objectType { get; set; }

        public override AuctionFilterType filterType
        {
            get { return AuctionFilterType.ObjectType; }
        }

        protected override void AddValues(Hashtable info)
        {
            // Stored as a byte, as GetInfo stores the filter type.
            info["object_type"] = (byte)objectType;
        }
    }
}
