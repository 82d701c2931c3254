using Nebula.Client;
using Nebula.Mmo.Games;
using Nebula.Mmo.Items.Components;

namespace Nebula.Mmo.Items
{
    /// <summary>
    /// The player's own ship. It keeps its target, tells from the server's movement values
    /// whether it moves, and sends the player's movement and target requests to the game server.
    /// </summary>
    public class MyItem : Item
    {
        private readonly ClientItemTargetInfo mTarget = ClientItemTargetInfo.Default;
        private readonly AIStateData mAIState;

        public MyItem(string id, byte type, NetworkGame game, string name, object[] inComponents, float size, int subZone)
            : base(id, type, game, name, inComponents, size, subZone)
        {
            mAIState = new AIStateData(this);
        }

        public override bool IsMine
        {
            get { return true; }
        }

        public ClientItemTargetInfo Target
        {
            get { return mTarget; }
        }

        public MmoEnergyComponent energy { get { return GetMmoComponent<MmoEnergyComponent>(); } }
        public MmoMovableComponent movable { get { return GetMmoComponent<MmoMovableComponent>(); } }

        /// <summary>True while accelerated flight is on.</summary>
        public bool shiftPressed { get; private set; }

        /// <summary>The server's speed of the ship; neither holds before the server sent its movement.</summary>
        public bool isShipMoved { get { return movable != null && movable.speed > 0f; } }
        public bool isShipStopped { get { return movable != null && movable.speed <= 0f; } }

        public void Move()
        {
            Game.ExecAction("Move");
        }

        public void Stop()
        {
            Game.ExecAction("Stop");
        }

        public void Accelerate(bool accelerate)
        {
            shiftPressed = accelerate;
            Game.ExecAction("Accelerate", accelerate);
        }

        /// <summary>Asks the server to aim at the object (or at nothing when hasTarget is false).</summary>
        public void RequestTarget(string targetId, byte targetType, bool hasTarget)
        {
            Game.ExecAction("RequestTarget", targetId, targetType, hasTarget);
        }

        public void ResetTarget()
        {
            mTarget.SetTarget(false, string.Empty, 0);
            RequestTarget(string.Empty, 0, false);
        }

        public float GetMaxHealth()
        {
            return damagable != null ? damagable.maxHealth : 0f;
        }

        /// <summary>Whether the player sees the object: another object that has a view and is not invisible.</summary>
        public bool ISeeYou(Item item)
        {
            return item != null && item != this && item.ExistsView && !item.invisible;
        }

        /// <summary>The server's properties of the ship set its control state (see AIStateData).</summary>
        public override void OnPropertySetted(byte key, object oldValue, object newValue)
        {
            mAIState.ParseProp(key, newValue);
        }
    }
}
