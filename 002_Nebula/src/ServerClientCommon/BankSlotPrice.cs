using Nebula.Client.Res;
using Nebula.Resources;

namespace ServerClientCommon
{
    /// <summary>
    /// The price of the next bank slots for a bank of a given size. Element &lt;price slots="20"
    /// price="1000"/&gt; of DataClient/bank_prices.xml: a bank of 20 slots buys more for 1000.
    /// </summary>
    public class BankSlotPrice
    {
        public BankSlotPrice(sXElement e)
        {
            slots = ResXml.Int(e, "slots");
            price = ResXml.Int(e, "price");
        }

        public int slots { get; private set; }
        public int price { get; private set; }
    }
}
