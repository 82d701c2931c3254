using Nebula.Mmo.Games;

namespace Nebula.Client
{
    /// <summary>
    /// What a ship aims at: whether it has a target, and the target's id and item type.
    /// </summary>
    public class ClientItemTargetInfo
    {
        public bool HasTarget { get; private set; }
        public string TargetId { get; private set; }
        public byte Type { get; private set; }

        /// <summary>A new info with no target.</summary>
        public static ClientItemTargetInfo Default
        {
            get { return new ClientItemTargetInfo { TargetId = string.Empty }; }
        }

        public void SetHasTarget(bool hasTarget)
        {
            HasTarget = hasTarget;
        }

        public void SetTargetId(string targetId)
        {
            TargetId = targetId;
        }

        public void SetTargetType(byte type)
        {
            Type = type;
        }

        public void SetTarget(bool hasTarget, string targetId, byte type)
        {
            HasTarget = hasTarget;
            TargetId = targetId;
            Type = type;
        }

        /// <summary>The target object as the game knows it, or null when there is none.</summary>
        public Mmo.Items.Item targetItem
        {
            get
            {
                Mmo.Items.Item item;
                if (HasTarget && NetworkGame.Instance() != null && NetworkGame.Instance().TryGetItem(Type, TargetId, out item))
                {
                    return item;
                }
                return null;
            }
        }
    }
}
