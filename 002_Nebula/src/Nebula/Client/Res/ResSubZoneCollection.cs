using System.Collections.Generic;
using Nebula.Resources;

namespace Nebula.Client.Res
{
    /// <summary>
    /// The sub-zone teleport connections, from DataClient/subzones.xml (&lt;subzones&gt; of
    /// &lt;subzone&gt;, see SubZoneWorldConnection).
    /// </summary>
    public class ResSubZoneCollection
    {
        private readonly Dictionary<int, SubZoneWorldConnection> mConnections = new Dictionary<int, SubZoneWorldConnection>();

        public ResSubZoneCollection(sXElement root)
        {
            foreach (var e in root.GetElements("subzone"))
            {
                var connection = new SubZoneWorldConnection(e);
                mConnections[connection.subZone] = connection;
            }
        }

        /// <summary>The connection of the sub-zone; null when unknown.</summary>
        public SubZoneWorldConnection GetConnection(int subZone)
        {
            SubZoneWorldConnection connection;
            return mConnections.TryGetValue(subZone, out connection) ? connection : null;
        }
    }
}
