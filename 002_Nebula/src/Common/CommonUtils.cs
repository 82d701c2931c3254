namespace Common
{
    /// <summary>
    /// Helpers shared by client and server rules.
    /// </summary>
    public static class CommonUtils
    {
        /// <summary>
        /// The race whose ships a workshop builds: H_ workshops are human, B_ Borguzand, C_
        /// Criptizoid; any other is NONE.
        /// </summary>
        public static Race RaceForWorkshop(Workshop workshop)
        {
            string name = workshop.ToString();
            if (name.StartsWith("H_"))
            {
                return Race.Humans;
            }
            if (name.StartsWith("B_"))
            {
                return Race.Borguzands;
            }
            if (name.StartsWith("C_"))
            {
                return Race.Criptizoids;
            }
            return Race.NONE;
        }

        /// <summary>
        /// The race's own name for paths and string keys (Humans, Borguzands, Criptizoids; NONE for
        /// any other value); ToString may give any other spelling of the same race.
        /// </summary>
        public static string RaceName(Race race)
        {
            switch (race)
            {
                case Race.Humans:
                    return "Humans";
                case Race.Borguzands:
                    return "Borguzands";
                case Race.Criptizoids:
                    return "Criptizoids";
                default:
                    return "NONE";
            }
        }

        /// <summary>The current time in whole seconds since 1970-01-01 UTC, as the servers count time.</summary>
        public static int SecondsFrom1970()
        {
            return (int)System.DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }
    }
}
