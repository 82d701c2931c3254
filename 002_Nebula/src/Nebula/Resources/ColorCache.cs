using Common;
using ServerClientCommon;
using UnityEngine;

namespace Nebula.Resources
{
    /// <summary>
    /// The colours that mark races, race command posts and coalition ranks in the views.
    /// </summary>
    public static class ColorCache
    {
        // The race colours the map, the events and the descriptions give: green, red and light blue.
        private static readonly Color sHumans = Color.green;
        private static readonly Color sBorguzands = Color.red;
        private static readonly Color sCriptizoids = new Color(15f / 255f, 169f / 255f, 219f / 255f);
        private static readonly Color sCommander = new Color(0.99f, 0.59f, 0.11f);
        private static readonly Color sAdmiral = new Color(0.97f, 0.87f, 0.15f);

        /// <summary>The colour of the race; a race that is none of the three is white.</summary>
        public static Color RaceColor(Race race)
        {
            switch (race)
            {
                case Race.Humans:
                    return sHumans;
                case Race.Borguzands:
                    return sBorguzands;
                case Race.Criptizoids:
                    return sCriptizoids;
                default:
                    return Color.white;
            }
        }

        /// <summary>The colour of a race command post: 1 commander, 2 and 3 admirals; others white.</summary>
        public static Color RaceCommandStatusColor(int commandStatus)
        {
            switch (commandStatus)
            {
                case 1:
                    return sCommander;
                case 2:
                case 3:
                    return sAdmiral;
                default:
                    return Color.white;
            }
        }

        /// <summary>Moderators stand out from the plain soldiers, which are white.</summary>
        public static Color GetGuildStatusColor(GuildMemberStatus status)
        {
            return status == GuildMemberStatus.Moderator ? sAdmiral : Color.white;
        }
    }
}
