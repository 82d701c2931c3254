using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client
{
    /// <summary>
    /// The skill on one skill button. Keys: "id" (skill id, -1 or missing for an empty button),
    /// "cooldown" (float, seconds), "is_on" (bool, for a skill that stays on).
    /// </summary>
    public class ClientPlayerSkill
    {
        public ClientPlayerSkill(Hashtable info)
        {
            Id = info.GetValue<int>("id", -1);
            Cooldown = info.GetValue<float>("cooldown", 0f);
            IsOn = info.GetValue<bool>("is_on", false);
        }

        public int Id { get; private set; }
        public float Cooldown { get; private set; }
        public bool IsOn { get; private set; }

        public bool IsEmpty
        {
            get { return Id <= 0; }
        }
    }
}
