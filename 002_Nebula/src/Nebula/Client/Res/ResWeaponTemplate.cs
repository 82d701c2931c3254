using Nebula.Resources;

namespace Nebula.Client.Res
{
    /// <summary>
    /// One weapon template. Element &lt;weapon id="WP0001" name="WP0001_NAME"/&gt; of
    /// DataClient/weapons.xml; the name is a string key.
    /// </summary>
    public class ResWeaponTemplate
    {
        public ResWeaponTemplate(sXElement e)
        {
            Id = e.GetString("id");
            Name = e.GetString("name");
        }

        public string Id { get; private set; }
        public string Name { get; private set; }
    }
}
