using System.Collections.Generic;
using Nebula.Resources;
using ServerClientCommon;

namespace Nebula.Client.Res
{
    /// <summary>
    /// Prices of bank slots by the bank's size and the largest bank, from
    /// DataClient/bank_prices.xml (&lt;bank_prices max_count="100"&gt; of &lt;price&gt;, see
    /// BankSlotPrice).
    /// </summary>
    public class ResBankPrices
    {
        private readonly Dictionary<int, BankSlotPrice> mPrices = new Dictionary<int, BankSlotPrice>();

        public ResBankPrices(sXElement root)
        {
            maxCount = ResXml.Int(root, "max_count");
            foreach (var e in root.GetElements("price"))
            {
                var price = new BankSlotPrice(e);
                mPrices[price.slots] = price;
            }
        }

        public int maxCount { get; private set; }

        /// <summary>The price for a bank of that many slots; null when there is none.</summary>
        public BankSlotPrice GetPriceForSlots(int slots)
        {
            BankSlotPrice price;
            return mPrices.TryGetValue(slots, out price) ? price : null;
        }
    }
}
