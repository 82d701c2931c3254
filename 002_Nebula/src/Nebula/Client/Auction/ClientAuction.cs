using System.Collections.Generic;
using Common;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client.Auction
{
    /// <summary>
    /// The auction page shown and the filters the player set, grouped by kind. filtersChanged
    /// tells the page request to start again from the first page. A page table has the key
    /// "items" (array of listing tables, see AuctionItem).
    /// </summary>
    public class ClientAuction
    {
        private readonly Dictionary<AuctionFilterType, List<AuctionFilter>> mFilters = new Dictionary<AuctionFilterType, List<AuctionFilter>>();

        public List<AuctionItem> items { get; } = new List<AuctionItem>();

        public Dictionary<AuctionFilterType, List<AuctionFilter>> filters
        {
            get { return mFilters; }
        }

        public bool filtersChanged { get; private set; }

        /// <summary>
        /// Adds the filter, or takes its values in place of an equal one set earlier.
        /// </summary>
        public void SetFilter(AuctionFilter filter)
        {
            List<AuctionFilter> list;
            if (!mFilters.TryGetValue(filter.filterType, out list))
            {
                list = new List<AuctionFilter>();
                mFilters.Add(filter.filterType, list);
            }
            int index = list.IndexOf(filter);
            if (index < 0)
            {
                list.Add(filter);
                filtersChanged = true;
            }
            else if (!list[index].HasSameValues(filter))
            {
                list[index] = filter;
                filtersChanged = true;
            }
        }

        /// <summary>
        /// Removes the filter equal to the given one, if set.
        /// </summary>
        public void RemoveFilter(AuctionFilter filter)
        {
            List<AuctionFilter> list;
            if (mFilters.TryGetValue(filter.filterType, out list) && list.Remove(filter))
            {
                filtersChanged = true;
            }
        }

        public void ResetChanged()
        {
            filtersChanged = false;
        }

        /// <summary>
        /// The set filters for the page request: an array of filter tables.
        /// </summary>
        public object[] GetFiltersInfo()
        {
            var result = new List<object>();
            foreach (var list in mFilters.Values)
            {
                foreach (var filter in list)
                {
                    result.Add(filter.GetInfo());
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// Replaces the listings with those of the page.
        /// </summary>
        public void ParseInfo(Hashtable page)
        {
            items.Clear();
            foreach (var entry in page.GetValue<object[]>("items", new object[0]))
            {
                var info = entry as Hashtable;
                if (info != null)
                {
                    items.Add(new AuctionItem(info));
                }
            }
        }
    }
}
