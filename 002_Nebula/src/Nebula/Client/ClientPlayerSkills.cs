using System.Collections;
using System.Collections.Generic;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client
{
    /// <summary>
    /// The skills on the player's skill buttons by button index. The table maps each index (int)
    /// to the skill's table (see ClientPlayerSkill).
    /// </summary>
    public class ClientPlayerSkills
    {
        private readonly Dictionary<int, ClientPlayerSkill> mSkills = new Dictionary<int, ClientPlayerSkill>();

        /// <summary>
        /// The skill of the button; null when the index holds none.
        /// </summary>
        public ClientPlayerSkill Skill(int index)
        {
            ClientPlayerSkill skill;
            return mSkills.TryGetValue(index, out skill) ? skill : null;
        }

        /// <summary>The button index holding the skill of the id, -1 when no button holds it.</summary>
        public int Index(int skillId)
        {
            foreach (var skill in mSkills)
            {
                if (skill.Value.Id == skillId)
                {
                    return skill.Key;
                }
            }
            return -1;
        }

        public void ParseInfo(Hashtable info)
        {
            mSkills.Clear();
            foreach (DictionaryEntry entry in info)
            {
                var skillInfo = entry.Value as Hashtable;
                if (skillInfo != null)
                {
                    mSkills[System.Convert.ToInt32(entry.Key)] = new ClientPlayerSkill(skillInfo);
                }
            }
        }
    }
}
