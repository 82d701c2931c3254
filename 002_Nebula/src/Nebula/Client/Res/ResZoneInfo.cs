using Nebula.Resources;

namespace Nebula.Client.Res
{
    /// <summary>
    /// One zone (world). Element &lt;zone id="H1" name="H1_NAME"/&gt; of DataClient/zones.xml.
    /// </summary>
    public class ResZoneInfo
    {
        private readonly string mName;

        public ResZoneInfo(sXElement e)
        {
            Id = e.GetString("id");
            mName = e.GetString("name");
        }

        public string Id { get; private set; }

        /// <summary>The string key of the zone's name.</summary>
        public string DisplayName()
        {
            return mName;
        }
    }
}
