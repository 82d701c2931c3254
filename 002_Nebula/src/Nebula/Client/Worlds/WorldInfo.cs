using Common;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client.Worlds
{
    /// <summary>
    /// One world (star system) of the galaxy as the game server reports it. Keys: "id",
    /// "world_type", "start_race", "current_race", "attacked_race" (numbers or names),
    /// "player_count" (int), "under_attack" (bool).
    /// </summary>
    public class WorldInfo
    {
        public WorldInfo(Hashtable info)
        {
            ID = info.GetValue<string>("id", string.Empty);
            worldType = info.GetEnum<WorldType>("world_type");
            startRace = info.GetEnum<Race>("start_race");
            currentRace = info.GetEnum<Race>("current_race");
            attackedRace = info.GetEnum<Race>("attacked_race");
            playerCount = info.GetValue<int>("player_count", 0);
            underAttack = info.GetValue<bool>("under_attack", false);
        }

        public string ID { get; private set; }
        public WorldType worldType { get; private set; }
        /// <summary>The race that owned the world first.</summary>
        public Race startRace { get; private set; }
        /// <summary>The race that owns the world now.</summary>
        public Race currentRace { get; private set; }
        /// <summary>The race that attacks the world while it is under attack.</summary>
        public Race attackedRace { get; private set; }
        public int playerCount { get; private set; }
        public bool underAttack { get; private set; }
    }
}
