using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client.Planets
{
    /// <summary>
    /// One slot of a planet for a mining station. Keys: "slot_number" (int), "free" (bool), and for
    /// a taken slot "station_id", "station_type" (item type byte), "station_race" (int),
    /// "owner_id" (the player who built the station).
    /// </summary>
    public class PlanetSlot
    {
        public PlanetSlot(Hashtable info)
        {
            slotNumber = info.GetValue<int>("slot_number", 0);
            free = info.GetValue<bool>("free", true);
            assignedStationID = info.GetValue<string>("station_id", string.Empty);
            assignedStationType = info.GetValue<byte>("station_type", 0);
            assignedStationRace = info.GetValue<int>("station_race", 0);
            miningStationOwnedPlayerID = info.GetValue<string>("owner_id", string.Empty);
        }

        public int slotNumber { get; private set; }
        public bool free { get; private set; }
        public string assignedStationID { get; private set; }
        public byte assignedStationType { get; private set; }
        public int assignedStationRace { get; private set; }
        public string miningStationOwnedPlayerID { get; private set; }
    }
}
