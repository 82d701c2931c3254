using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client.PassiveBonuses
{
    /// <summary>
    /// The player's state of one passive bonus. Keys: "type" (int), "tier" (int), "learning"
    /// (bool), "learn_start", "learn_end" (float, seconds), "progress" (float, 0..1 of the tier
    /// being learned).
    /// </summary>
    public class PassiveBonusInfo
    {
        public PassiveBonusInfo(Hashtable info)
        {
            type = info.GetValue<int>("type", 0);
            tier = info.GetValue<int>("tier", 0);
            learningStarted = info.GetValue<bool>("learning", false);
            learnStartTime = info.GetValue<float>("learn_start", 0f);
            learnEndTime = info.GetValue<float>("learn_end", 0f);
            progress = info.GetValue<float>("progress", 0f);
        }

        public int type { get; private set; }
        public int tier { get; private set; }
        public bool learningStarted { get; private set; }
        public float learnStartTime { get; private set; }
        public float learnEndTime { get; private set; }
        public float progress { get; private set; }
    }
}
