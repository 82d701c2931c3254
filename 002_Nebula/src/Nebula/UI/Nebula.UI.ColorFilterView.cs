/*
 * A filter toggle that produces a ColorFilter for its configured object colour.
 */
using Nebula.Client.Auction;

namespace Nebula.UI
{
	public class ColorFilterView : BaseFilterView
	{
		public Common.ObjectColor color;

		public override AuctionFilter GetFilter()
		{
			return new ColorFilter() { color = color };
		}
	}
}
