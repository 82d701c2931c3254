using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Common
{
    /// <summary>
    /// A heal shot, as the game server reports it. Keys: "heal_id" (int, the same heal may arrive
    /// twice with one id), "skill_id" (int), "target_id", "target_type" (item type byte), "heal"
    /// (float).
    /// </summary>
    public class HealShotEventInfo
    {
        public HealShotEventInfo(Hashtable info)
        {
            healID = info.GetValue<int>("heal_id", 0);
            skillID = info.GetValue<int>("skill_id", 0);
            targetID = info.GetValue<string>("target_id", string.Empty);
            targetType = info.GetValue<byte>("target_type", 0);
            healValue = info.GetValue<float>("heal", 0f);
        }

        public int healID { get; private set; }
        public int skillID { get; private set; }
        public string targetID { get; private set; }
        public byte targetType { get; private set; }
        public float healValue { get; private set; }
    }
}
