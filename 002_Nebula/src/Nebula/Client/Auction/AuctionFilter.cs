using Common;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client.Auction
{
    /// <summary>
    /// One condition on the auction listings. Filters are equal when they are of the same kind
    /// and select the same thing, so a new filter object stands for one set earlier.
    /// </summary>
    public abstract class AuctionFilter
    {
        public abstract AuctionFilterType filterType { get; }

        /// <summary>
        /// The filter's values for the auction page request: "type" and the kind's own keys.
        /// </summary>
        public Hashtable GetInfo()
        {
            var info = new Hashtable { { "type", (byte)filterType } };
            AddValues(info);
            return info;
        }

        protected abstract void AddValues(Hashtable info);

        /// <summary>
        /// Whether the other filter of the same kind selects the same thing; by default when it
        /// asks for the same values.
        /// </summary>
        protected virtual bool SameTarget(AuctionFilter other)
        {
            return HasSameValues(other);
        }

        public bool HasSameValues(AuctionFilter other)
        {
            return other.GetInfo().ToHashString() == GetInfo().ToHashString();
        }

        public override bool Equals(object obj)
        {
            var other = obj as AuctionFilter;
            return other != null && other.filterType == filterType && SameTarget(other);
        }

        public override int GetHashCode()
        {
            return filterType.GetHashCode();
        }
    }
}
