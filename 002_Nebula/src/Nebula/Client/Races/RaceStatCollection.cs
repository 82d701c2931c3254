using System;
using System.Collections;
using System.Collections.Generic;
using Common;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client.Races
{
    /// <summary>
    /// The scores of all races: race (as int) -> points.
    /// </summary>
    public class RaceStatCollection
    {
        private readonly Dictionary<Race, RaceStat> mStats = new Dictionary<Race, RaceStat>();

        public void ParseInfo(Hashtable info)
        {
            mStats.Clear();
            foreach (DictionaryEntry entry in info)
            {
                var race = (Race)Convert.ToInt32(entry.Key);
                mStats[race] = new RaceStat(race, Convert.ToInt32(entry.Value));
            }
        }

        /// <summary>The race's score; a race the server did not list has zero points.</summary>
        public RaceStat GetStat(Race race)
        {
            RaceStat stat;
            return mStats.TryGetValue(race, out stat) ? stat : new RaceStat(race, 0);
        }
    }
}
