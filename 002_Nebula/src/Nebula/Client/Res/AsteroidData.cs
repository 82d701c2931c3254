using Nebula.Resources;

namespace Nebula.Client.Res
{
    /// <summary>
    /// One kind of asteroid. Element &lt;asteroid id="" name=""/&gt; of DataClient/asteroids.xml;
    /// the name is a string key.
    /// </summary>
    public class AsteroidData
    {
        public AsteroidData(sXElement e)
        {
            id = e.GetString("id");
            nameID = e.GetString("name");
        }

        public string id { get; private set; }
        public string nameID { get; private set; }
    }
}
