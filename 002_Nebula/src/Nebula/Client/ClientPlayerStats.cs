using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client
{
    /// <summary>
    /// The combat figures of the player's ship with all modules and bonuses. Keys: "max_health",
    /// "energy", "speed", "resist", "damage", "crit_chance", "crit_damage" (float); resist, speed
    /// and crit chance are fractions (0.25 is 25%).
    /// </summary>
    public class ClientPlayerStats
    {
        public float maxHealth { get; private set; }
        public float energy { get; private set; }
        public float speed { get; private set; }
        public float resist { get; private set; }
        public float damage { get; private set; }
        public float critChance { get; private set; }
        public float critDamage { get; private set; }

        public void ParseInfo(Hashtable info)
        {
            maxHealth = info.GetValue<float>("max_health", maxHealth);
            energy = info.GetValue<float>("energy", energy);
            speed = info.GetValue<float>("speed", speed);
            resist = info.GetValue<float>("resist", resist);
            damage = info.GetValue<float>("damage", damage);
            critChance = info.GetValue<float>("crit_chance", critChance);
            critDamage = info.GetValue<float>("crit_damage", critDamage);
        }
    }
}
