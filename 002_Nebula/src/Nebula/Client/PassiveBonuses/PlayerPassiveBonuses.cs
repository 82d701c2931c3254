using System.Collections;
using System.Collections.Generic;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client.PassiveBonuses
{
    /// <summary>
    /// All passive bonuses of the player: the table holds one PassiveBonusInfo table per bonus.
    /// </summary>
    public class PlayerPassiveBonuses
    {
        public PlayerPassiveBonuses(Hashtable info)
        {
            bonuses = new Dictionary<int, PassiveBonusInfo>();
            foreach (DictionaryEntry entry in info)
            {
                var bonusInfo = entry.Value as Hashtable;
                if (bonusInfo != null)
                {
                    var bonus = new PassiveBonusInfo(bonusInfo);
                    bonuses[bonus.type] = bonus;
                }
            }
        }

        /// <summary>The bonuses by bonus type.</summary>
        public Dictionary<int, PassiveBonusInfo> bonuses { get; private set; }
    }
}
