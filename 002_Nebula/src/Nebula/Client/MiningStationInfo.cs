using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client
{
    /// <summary>
    /// What a mining station has collected. Keys: "item_id" (the station), "nebula_element_id"
    /// (the element it mines), "current_count", "max_count" (int), "warn_percent" (float, 0..1:
    /// how close the station is to being full).
    /// </summary>
    public class MiningStationInfo
    {
        public MiningStationInfo(Hashtable info)
        {
            itemID = info.GetValue<string>("item_id", string.Empty);
            nebulaElementID = info.GetValue<string>("nebula_element_id", string.Empty);
            currentCount = info.GetValue<int>("current_count", 0);
            maxCount = info.GetValue<int>("max_count", 0);
            warnPercent = info.GetValue<float>("warn_percent", 0f);
        }

        public string itemID { get; private set; }
        public string nebulaElementID { get; private set; }
        public int currentCount { get; private set; }
        public int maxCount { get; private set; }
        public float warnPercent { get; private set; }
    }
}
