using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client.Combat
{
    /// <summary>
    /// A drone of an object healed a target. The source is the object's id and item type; keys of
    /// the table: "target_id", "target_type" (item type byte), "heal" (float).
    /// </summary>
    public class HealDron
    {
        public HealDron(string sourceId, byte sourceType, Hashtable info)
        {
            this.sourceId = sourceId;
            this.sourceType = sourceType;
            targetId = info.GetValue<string>("target_id", string.Empty);
            targetType = info.GetValue<byte>("target_type", 0);
            heal = info.GetValue<float>("heal", 0f);
        }

        public string sourceId { get; private set; }
        public byte sourceType { get; private set; }
        public string targetId { get; private set; }
        public byte targetType { get; private set; }
        public float heal { get; private set; }
    }
}
