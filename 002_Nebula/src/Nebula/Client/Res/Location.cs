using Common;
using Nebula.Resources;

namespace Nebula.Client.Res
{
    /// <summary>
    /// One star system of the map. Element &lt;location id="H1" name="H1_NAME" level="1"
    /// type="..."/&gt; of DataClient/locations.xml; the name is a string key.
    /// </summary>
    public class Location
    {
        public Location(sXElement e)
        {
            id = e.GetString("id");
            name = e.GetString("name");
            level = ResXml.Int(e, "level");
            type = ResXml.Enum<WorldType>(e, "type");
        }

        public string id { get; private set; }
        public string name { get; private set; }
        public int level { get; private set; }
        public WorldType type { get; private set; }
    }
}
