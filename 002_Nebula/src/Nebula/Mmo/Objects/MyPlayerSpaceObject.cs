using Common;
using UnityEngine;

namespace Nebula.Mmo.Objects
{
    /// <summary>
    /// The view of the player's own ship: its modules, its control state, the direction the player
    /// steers it to, and the jumps, teleports and position corrections the server sends.
    /// </summary>
    public class MyPlayerSpaceObject : BaseSpaceObject
    {
        public PlayerState controlState { get; private set; }

        /// <summary>The ship shows the modules of the player's ship model, as in the hangar, with their fire slots.</summary>
        protected override void Start()
        {
            base.Start();
            var model = ShipModel.Init(GameData.instance.ship.ShipModel.SlotPrefabs(), true, false);
            model.transform.SetParent(transform, false);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            Nebula.Events.TargetSetted += OnTargetSetted;
            Nebula.Events.TeleportJump += OnTeleportJump;
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            Nebula.Events.TargetSetted -= OnTargetSetted;
            Nebula.Events.TeleportJump -= OnTeleportJump;
        }

        /// <summary>A new target gets the help arrow on the ship pointing to it while it is far.</summary>
        private void OnTargetSetted()
        {
            var target = ThisItem != null ? ((Nebula.Mmo.Items.MyItem)ThisItem).Target.targetItem : null;
            if (target != null && target.View)
            {
                HelpArrow.Init(target.View.transform);
            }
        }

        /// <summary>The server teleported the ship to an object (e.g. a mining station) at the position.</summary>
        private void OnTeleportJump(string itemId, Vector3 position)
        {
            transform.position = position;
        }

        public void GotoControlState(PlayerState state)
        {
            controlState = state;
        }

        /// <summary>Turns the ship to the direction and asks the server to fly that way.</summary>
        public void SetDirection(Vector3 direction)
        {
            if (direction == Vector3.zero)
            {
                return;
            }
            transform.forward = direction.normalized;
            if (ThisItem != null)
            {
                ThisItem.Game.ExecAction("SetDirection", new float[] { direction.x, direction.y, direction.z });
            }
        }

        /// <summary>The player's ship was destroyed: the ship-destroyed panel offers respawn or leaving.</summary>
        public override void OnWasKilled()
        {
            base.OnWasKilled();
            Nebula.UI.MainCanvas.Get.Show(Nebula.UI.CanvasPanelType.ShipDestroyView);
        }

        /// <summary>The server moved the ship to the jump target.</summary>
        public void SetJumpTargetPosition(Vector3 position)
        {
            transform.position = position;
        }

        /// <summary>The server corrected the ship's position.</summary>
        public void OnSetPosition(Vector3 position)
        {
            transform.position = position;
        }

        /// <summary>The player reached a new level: the ship's modules glow with the level-up effect for its time.</summary>
        public void PlayLevelUp()
        {
            var effect = Instantiate(NRes.Get.prefabsEffects.Get("Effects/LvlEffect"));
            effect.transform.SetParent(ThisItem.GetShipModel().transform, false);
            var lvlEffect = effect.GetComponent<LvlEffect>();
            lvlEffect.Init(ThisItem, lvlEffect.GetTimer());
        }

        /// <summary>Moves the ship ahead along its heading, e.g. before a jump to another system.</summary>
        public void JumpForward(float distance)
        {
            transform.position += transform.forward * distance;
        }
    }
}
