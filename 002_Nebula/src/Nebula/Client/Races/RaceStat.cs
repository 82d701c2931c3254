using Common;

namespace Nebula.Client.Races
{
    /// <summary>
    /// The score of one race.
    /// </summary>
    public class RaceStat
    {
        public RaceStat(Race race, int points)
        {
            this.race = race;
            this.points = points;
        }

        public Race race { get; private set; }
        public int points { get; private set; }
    }
}
