using Nebula.Resources;

namespace Nebula.Client.Res
{
    /// <summary>
    /// The world a sub-zone's teleport leads to. Element &lt;subzone id="1" world="H1"/&gt; of
    /// DataClient/subzones.xml.
    /// </summary>
    public class SubZoneWorldConnection
    {
        public SubZoneWorldConnection(sXElement e)
        {
            subZone = ResXml.Int(e, "id");
            world = e.GetString("world");
        }

        public int subZone { get; private set; }
        public string world { get; private set; }
    }
}
