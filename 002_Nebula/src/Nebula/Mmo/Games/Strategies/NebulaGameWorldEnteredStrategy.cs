/*
 * Builds the handler tables for a player in a world. The constructor maps each game-server event
 * code, and each operation code whose reply must be handled, to the object that handles it. State
 * names the state these tables serve. The changing-world and workshop strategies derive from this
 * class and add no handlers, so they get this same mapping.
 */
using Nebula.Mmo.Games.Strategies.Events.Game;
using Nebula.Mmo.Games.Strategies.Operations.Game;

namespace Nebula.Mmo.Games.Strategies
{
    /// <summary>
    /// Strategy while the player is in a world: it handles the game server's replies and events.
    /// The connected state handles the same, since the world's first replies arrive in it.
    /// </summary>
    public class NebulaGameWorldEnteredStrategy : DefaultStrategy
    {
        /// <summary>
        /// Each strategy instance fills its own tables here, so a handler added or removed here
        /// changes the derived strategies too.
        /// </summary>
        public NebulaGameWorldEnteredStrategy()
        {
            // The codes are cast to byte because the tables are keyed by byte.
            AddEventHandler((byte)GameServerEventCode.Generic, new GenericMultiEvent());
            AddEventHandler((byte)GameServerEventCode.Heal, new HealEvent());
            AddEventHandler((byte)GameServerEventCode.InventoryUpdated, new InventoryUpdatedEvent());
            AddEventHandler((byte)GameServerEventCode.ItemProperties, new ItemPropertiesEvent());
            AddEventHandler((byte)GameServerEventCode.FireShot, new FireShotEvent());
            // SkillUseEvent plays no effect for weapon or heal skills and leaves them to the
            // FireShot and Heal events registered above, so removing either of those leaves that
            // kind of skill without an effect from here.
            AddEventHandler((byte)GameServerEventCode.SkillUse, new SkillUseEvent());
            AddEventHandler((byte)GameServerEventCode.PlayerSkills, new PlayerSkillsEvent());

            AddOperationHandler((byte)GameOperationCode.ExecAction, new ExecActionOperation());
            AddOperationHandler((byte)GameOperationCode.AddFromContainer, new AddFromContainerOperation());
            AddOperationHandler((byte)GameOperationCode.AddInterestArea, new AddInterestAreaOperation());
            AddOperationHandler((byte)GameOperationCode.AttachInterestArea, new AttachInterestAreaOperation());
            AddOperationHandler((byte)GameOperationCode.DetachInterestArea, new DetachInterestAreaOperation());
            AddOperationHandler((byte)GameOperationCode.RemoveInterestArea, new RemoveInterestAreaOperation());
            AddOperationHandler((byte)GameOperationCode.SetViewDistance, new SetViewDistanceOperation());
            AddOperationHandler((byte)GameOperationCode.EnterWorkshop, new EnterWorkshopOperation());
            // ExitWorkshop maps to the plain base handler rather than to a class of its own, so
            // its reply gets only what BaseOperationHandler does by itself.
            AddOperationHandler((byte)GameOperationCode.ExitWorkshop, new BaseOperationHandler());
            AddOperationHandler((byte)GameOperationCode.GetWeapon, new GetWeaponOperation());
            AddOperationHandler((byte)GameOperationCode.GetWorlds, new GetWorldsOperation());
            AddOperationHandler((byte)GameOperationCode.MoveAsteroidToInventory, new MoveAsteroidToInventoryOperation());
            AddOperationHandler((byte)GameOperationCode.RaiseGenericEvent, new RaiseGenericEventOperation());
            AddOperationHandler((byte)GameOperationCode.RequestContainer, new RequestContainerOperation());
            AddOperationHandler((byte)GameOperationCode.RequestServerId, new RequestServerIdOperation());
            AddOperationHandler((byte)GameOperationCode.RequestShipModel, new RequestShipModelOperation());
            AddOperationHandler((byte)GameOperationCode.Respawn, new RespawnOperation());
            AddOperationHandler((byte)GameOperationCode.SpawnItem, new SpawnItemOperation());
            AddOperationHandler((byte)GameOperationCode.TestUseSkill, new TestUseSkillOperation());
        }

        /// <summary>
        /// Derived strategies override only this property, which names their own state while they
        /// keep every handler registered above.
        /// </summary>
        public override GameState State
        {
            get { return GameState.NebulaGameWorldEntered; }
        }
    }
}
