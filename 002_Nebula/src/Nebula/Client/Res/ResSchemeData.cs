using Common;
using Nebula.Resources;

namespace Nebula.Client.Res
{
    /// <summary>
    /// The schemes a workshop crafts. Element &lt;scheme workshop="H_Star"/&gt; of
    /// DataClient/schemes.xml.
    /// </summary>
    public class ResSchemeData
    {
        public ResSchemeData(sXElement e)
        {
            Workshop = ResXml.Enum<Workshop>(e, "workshop");
        }

        public Workshop Workshop { get; private set; }
    }
}
