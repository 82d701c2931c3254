using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client
{
    /// <summary>
    /// One shot fired at a target, as the game server reports it. Keys: "skill_id" (int),
    /// "target_id", "target_type" (item type byte), "damage" (float), "is_hitted", "is_critical",
    /// "is_hit_allowed" (bool).
    /// </summary>
    public class FireShotEventInfo
    {
        public FireShotEventInfo(Hashtable info)
        {
            skillID = info.GetValue<int>("skill_id", 0);
            targetID = info.GetValue<string>("target_id", string.Empty);
            targetType = info.GetValue<byte>("target_type", 0);
            damage = info.GetValue<float>("damage", 0f);
            isHitted = info.GetValue<bool>("is_hitted", false);
            isCritical = info.GetValue<bool>("is_critical", false);
            isHitAllowed = info.GetValue<bool>("is_hit_allowed", false);
        }

        public int skillID { get; private set; }
        public string targetID { get; private set; }
        public byte targetType { get; private set; }
        public float damage { get; private set; }
        /// <summary>False for a miss.</summary>
        public bool isHitted { get; private set; }
        public bool isCritical { get; private set; }
        /// <summary>True when the shot passes the target's shields.</summary>
        public bool isHitAllowed { get; private set; }
    }
}
