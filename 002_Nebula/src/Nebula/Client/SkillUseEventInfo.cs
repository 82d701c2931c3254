using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client
{
    /// <summary>
    /// A skill a ship used, as the game server reports it. Keys: "data" (the skill: "id" int and
    /// "inputs" table), "target_id", "target_type" (item type byte), "is_on", "is_success" (bool),
    /// "use_info" (table of the skill's results, e.g. target ids or numbered values).
    /// </summary>
    public class SkillUseEventInfo
    {
        /// <summary>The skill used: its id and the input values of its definition.</summary>
        public class SkillData
        {
            public SkillData(Hashtable info)
            {
                id = info.GetValue<int>("id", 0);
                inputs = info.GetValue<Hashtable>("inputs", null) ?? new Hashtable();
            }

            public int id { get; private set; }
            public Hashtable inputs { get; private set; }
        }

        public SkillUseEventInfo(Hashtable info)
        {
            data = new SkillData(info.GetValue<Hashtable>("data", null) ?? new Hashtable());
            targetID = info.GetValue<string>("target_id", string.Empty);
            targetType = info.GetValue<byte>("target_type", 0);
            isOn = info.GetValue<bool>("is_on", false);
            isSuccess = info.GetValue<bool>("is_success", false);
            useInfo = info.GetValue<Hashtable>("use_info", null) ?? new Hashtable();
        }

        public SkillData data { get; private set; }
        public string targetID { get; private set; }
        public byte targetType { get; private set; }
        /// <summary>For a switchable skill, whether it is on now.</summary>
        public bool isOn { get; private set; }
        public bool isSuccess { get; private set; }
        public Hashtable useInfo { get; private set; }

        /// <summary>The numbered value of the use info, 0 when it is missing.</summary>
        public float GetInfoValue(ServerClientCommon.SPC key)
        {
            return useInfo.GetValue<float>((byte)key, 0f);
        }
    }
}
