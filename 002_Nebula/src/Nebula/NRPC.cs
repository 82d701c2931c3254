/*
 * Each request method puts its arguments in a fixed order, narrowing enum kinds to a byte, and
 * passes them with the action name through Exec to NetworkGame's ExecAction. Respawn is the one
 * exception: it calls NetworkGame's own Respawn instead. Every method returns void, so none of
 * them waits for or hands back a reply.
 */
using Common;
using Nebula.Mmo.Games;

namespace Nebula
{
    /// <summary>
    /// The actions the player asks of the game server for the ship, its inventory and station
    /// hold; each goes as an ExecAction of the game connection with the action's name.
    /// </summary>
    public static class NRPC
    {
        public static void RequestUseSkill(int skillIndex)
        {
            Exec("RequestUseSkill", skillIndex);
        }

        public static void RequestTeleportJump(string teleportId)
        {
            Exec("RequestTeleportJump", teleportId);
        }

        public static void Respawn()
        {
            NetworkGame.Instance().Respawn();
        }

        public static void EquipWeapon(InventoryType source, string weaponId)
        {
            // The inventory kind goes as a byte, so the receiver sees the enum's numeric value,
            // not its name.
            Exec("EquipWeapon", (byte)source, weaponId);
        }

        public static void EquipModuleFromHoldToShip(string moduleId)
        {
            Exec("EquipModuleFromHoldToShip", moduleId);
        }

        public static void MoveItemFromInventoryToStation(InventoryObjectType type, string itemId, int count)
        {
            Exec("MoveItemFromInventoryToStation", (byte)type, itemId, count);
        }

        public static void MoveItemFromStationToInventory(InventoryObjectType type, string itemId, int count)
        {
            Exec("MoveItemFromStationToInventory", (byte)type, itemId, count);
        }

        public static void TransformInventoryObjectAndMoveToStationHold(InventoryObjectType type, string itemId)
        {
            Exec("TransformInventoryObjectAndMoveToStationHold", (byte)type, itemId);
        }

        public static void DestroyInventoryItem(InventoryType inventory, InventoryObjectType type, string itemId, int count)
        {
            // Both enums are cast to a byte and sent ahead of the id and count: first the
            // inventory, then the object type.
            Exec("DestroyInventoryItem", (byte)inventory, (byte)type, itemId, count);
        }

        private static void Exec(string action, params object[] arguments)
        {
            // The params array is passed on whole, so the argument order in each call above is the
            // order ExecAction receives.
            NetworkGame.Instance().ExecAction(action, arguments);
        }
    }
}
