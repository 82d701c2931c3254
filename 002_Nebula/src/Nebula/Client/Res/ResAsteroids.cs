/*
 * Keeps each asteroid element of the table root as AsteroidData by its id, and looks them up by
 * id.
 */
using System.Collections.Generic;
using Nebula.Resources;

namespace Nebula.Client.Res
{
    /// <summary>
    /// The kinds of asteroids by id, from DataClient/asteroids.xml (&lt;asteroids&gt; of
    /// &lt;asteroid&gt;, see AsteroidData).
    /// </summary>
    public class ResAsteroids
    {
        private readonly Dictionary<string, AsteroidData> mAsteroids = new Dictionary<string, AsteroidData>();

        public ResAsteroids(sXElement root)
        {
            foreach (var e in root.GetElements("asteroid"))
            {
                var data = new AsteroidData(e);
                // A later element with the same id replaces an earlier one.
                mAsteroids[data.id] = data;
            }
        }

        public bool TryGetAsteroidData(string id, out AsteroidData data)
        {
            data = null;
            // Checking id first keeps null out of the dictionary, which throws on null keys; data
            // then stays null.
            return id != null && mAsteroids.TryGetValue(id, out data);
        }
    }
}
