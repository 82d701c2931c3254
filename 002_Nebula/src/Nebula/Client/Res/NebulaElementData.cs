using Nebula.Resources;

namespace Nebula.Client.Res
{
    /// <summary>
    /// One nebula element. Element &lt;element id="" name=""/&gt; of
    /// DataClient/nebula_elements.xml; the name is a string key.
    /// </summary>
    public class NebulaElementData
    {
        public NebulaElementData(sXElement e)
        {
            id = e.GetString("id");
            name = e.GetString("name");
        }

        public string id { get; private set; }
        public string name { get; private set; }
    }
}
