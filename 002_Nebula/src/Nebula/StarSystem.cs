using System.Collections.Generic;
using UnityEngine;

namespace Nebula
{
    /// <summary>
    /// One star system of the galaxy map: its world id, its place on the map and the systems one
    /// jump away.
    /// </summary>
    public class StarSystem
    {
        private readonly HashSet<string> mNearby;

        public StarSystem(string id, Vector3 position, IEnumerable<string> nearby)
        {
            _id = id;
            this.position = position;
            mNearby = new HashSet<string>(nearby ?? new string[0]);
        }

        public string _id { get; private set; }
        public Vector3 position { get; private set; }

        /// <summary>Whether the system of the id is one jump away.</summary>
        public bool NearbyStarExist(string id)
        {
            return id != null && mNearby.Contains(id);
        }
    }
}
