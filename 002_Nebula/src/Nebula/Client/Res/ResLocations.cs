using System.Collections.Generic;
using Nebula.Resources;

namespace Nebula.Client.Res
{
    /// <summary>
    /// The star systems by id, from DataClient/locations.xml (&lt;locations&gt; of
    /// &lt;location&gt;, see Location).
    /// </summary>
    public class ResLocations
    {
        private readonly Dictionary<string, Location> mLocations = new Dictionary<string, Location>();

        public ResLocations(sXElement root)
        {
            foreach (var e in root.GetElements("location"))
            {
                var location = new Location(e);
                mLocations[location.id] = location;
            }
        }

        /// <summary>The system of the id; null when unknown.</summary>
        public Location GetLocation(string id)
        {
            Location location;
            return id != null && mLocations.TryGetValue(id, out location) ? location : null;
        }
    }
}
