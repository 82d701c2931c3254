using Common;
using ExitGames.Client.Photon;
using UnityEngine;

namespace Nebula.Mmo.Items.Components
{
    /// <summary>
    /// Hit points: "health", "max_health", and "ignore_damage" while the object takes no damage.
    /// </summary>
    public class MmoDamagableComponent : MmoBaseComponent
    {
        public float health { get; private set; }
        public float maxHealth { get; private set; }
        public bool ignoreDamage { get; private set; }

        public override ComponentID componentID
        {
            get { return ComponentID.damagable; }
        }

        public override void ParseInfo(Hashtable info)
        {
            health = info.GetValue<float>("health", health);
            maxHealth = info.GetValue<float>("max_health", maxHealth);
            ignoreDamage = info.GetValue<bool>("ignore_damage", ignoreDamage);
        }

        /// <summary>Adds a heal the server announced, up to the maximum.</summary>
        public void Heal(float value)
        {
            health = Mathf.Min(health + value, maxHealth);
        }
    }
}
