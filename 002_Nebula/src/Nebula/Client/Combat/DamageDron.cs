using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client.Combat
{
    /// <summary>
    /// A drone of an object hit a target. The source is the object's id and item type; keys of the
    /// table: "target_id", "target_type" (item type byte), "damage" (float), "is_critical" (bool).
    /// </summary>
    public class DamageDron
    {
        public DamageDron(string sourceId, byte sourceType, Hashtable info)
        {
            this.sourceId = sourceId;
            this.sourceType = sourceType;
            targetId = info.GetValue<string>("target_id", string.Empty);
            targetType = info.GetValue<byte>("target_type", 0);
            damage = info.GetValue<float>("damage", 0f);
            isCritical = info.GetValue<bool>("is_critical", false);
        }

        public string sourceId { get; private set; }
        public byte sourceType { get; private set; }
        public string targetId { get; private set; }
        public byte targetType { get; private set; }
        public float damage { get; private set; }
        public bool isCritical { get; private set; }
    }
}
