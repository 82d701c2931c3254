using Nebula.Resources;

namespace Nebula.Client.Res
{
    /// <summary>
    /// One craft material (ore). Element &lt;material id="" name=""/&gt; of
    /// DataClient/materials.xml; the name is a string key.
    /// </summary>
    public class ResMaterialData
    {
        public ResMaterialData(sXElement e)
        {
            Id = e.GetString("id");
            Name = e.GetString("name");
        }

        public string Id { get; private set; }
        public string Name { get; private set; }
    }
}
