using Nebula.Resources;

namespace Nebula.Client.Help
{
    /// <summary>
    /// A hint shown once when its event fires (e.g. "group_opened"). Element &lt;tip id=""
    /// text="" event=""/&gt; of DataClient/tips.xml; text is a string key.
    /// </summary>
    public class TipInfo
    {
        public TipInfo(sXElement e)
        {
            id = e.GetString("id");
            textId = e.GetString("text");
            eventName = e.GetString("event");
        }

        public string id { get; private set; }
        public string textId { get; private set; }
        public string eventName { get; private set; }
    }
}
