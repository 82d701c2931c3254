using Nebula.Client.Res;
using Nebula.Resources;

namespace Nebula.Client.Inaps
{
    /// <summary>
    /// One in-app store product. Element &lt;inap id="" type="Real" name="" description="" icon=""
    /// price="0.99"/&gt; of DataClient/inaps.xml; name and description are string keys, icon names
    /// the icon sprite and price is in dollars.
    /// </summary>
    public class InapItem
    {
        public InapItem(sXElement e)
        {
            id = e.GetString("id");
            type = ResXml.Enum<InapType>(e, "type");
            name = e.GetString("name");
            description = e.GetString("description");
            icon = e.GetString("icon");
            price = e.GetString("price");
        }

        public string id { get; private set; }
        public InapType type { get; private set; }
        public string name { get; private set; }
        public string description { get; private set; }
        public string icon { get; private set; }
        public string price { get; private set; }
    }
}
