/*
 * A member without a value is one more than the member above it. ACCESS_DENIED therefore follows
 * OK at 1, and the count runs up to UNKNOW_USER_ERROR at 27.
 */
namespace Common
{
    /// <summary>
    /// Results of the game server calls; Ok (also named OK) is success.
    /// </summary>
    public enum RPCErrorCode
    {
        Ok = 0,
        /// <summary>
        /// This name shares 0 with Ok, so the two compare equal and a check against either one
        /// matches success.
        /// </summary>
        OK = Ok,
        ACCESS_DENIED,
        ALREADY_EXISTS,
        DONT_ENOUGH_ITEMS,
        ERROR_INVENTORY_SPACE,
        FORTIFICATION_DEPENDS_OUTPOST_FAIL,
        FORTIFICATION_NOT_FOUND,
        FullInventory,
        INVALID_RACE,
        INVALID_WORLDRACE,
        IN_COMBAT,
        KEY_LEVEL_IN_NOT_RANGE,
        LEARNING_ALREADY_STARTED,
        LOW_PVP_EXP_FOR_PERFORM_COMMAND,
        MAX_COUNT_TURRETS_REACHED,
        MAX_OUPOST_FORTIFICATIONS_REACHED,
        MAX_TIER_REACHED,
        NEED_CONSTRUCT_OUTPOST_BEFORE,
        NEED_MORE_FORTIFICATIONS,
        OBJECT_NOT_FOUND,
        PLANET_NOT_FOUND,
        POINT_NEAR_TO_CENTER,
        POINT_NEAR_TO_OTHER_SYSTEM_CONSTRUCTION,
        PvpShopItemDontExists,
        SLOT_NOT_FREE,
        TARGET_BEACON_SLOTS_IS_FULL,
        TOO_FAR,
        UNKNOW_USER_ERROR
    }
}
