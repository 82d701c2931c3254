/*
 * The members of the first block are numbered by position from 0. The second block only adds names
 * for those numbers and no new values. Inserting or reordering a member in the first block changes
 * the byte of every member after it.
 */
namespace Common
{
    /// <summary>
    /// Kinds of objects held in inventories (ship cargo, station hold, bank, auction, mail). The
    /// views name several kinds in two spellings; each spelling is the same value.
    /// </summary>
    public enum InventoryObjectType : byte
    {
        /// <summary>
        /// Weapon is 0 and each member below is one more, so Module is 1 and
        /// CONSUMABLE_GRENADE_SHIELD is 26.
        /// </summary>
        Weapon,
        Module,
        Scheme,
        Material,
        NebulaElement,
        Equipment,
        Fuel,
        Outpost,
        Fortification,
        Turret,
        RepairKit,
        RepairPatch,
        FortRank,
        OutRank,
        PersonalBeacon,
        MiningStationBlueprint,
        UpgradeBonus,
        Totem,
        CONSUMABLE_BOMB_FMJ,
        CONSUMABLE_BOMB_ARMORED,
        CONSUMABLE_BOMB_HE,
        CONSUMABLE_BOMB_INC,
        CONSUMABLE_GRENADE_CHAFF,
        CONSUMABLE_GRENADE_ECM,
        CONSUMABLE_GRENADE_MINE,
        CONSUMABLE_GRENADE_REPAIR,
        CONSUMABLE_GRENADE_SHIELD,

        /// <summary>
        /// ToString on a value with several names may return any one of them, so compare values
        /// rather than name strings.
        /// </summary>
        WEAPON = Weapon,
        MODULE = Module,
        SHIP_MODULE = Module,
        ShipModule = Module,
        SCHEME = Scheme,
        Blueprint = Scheme,
        MATERIAL = Material,
        Ore = Material,
        ORE = Material,
        RAW_MATERIAL = Material,
        NEBULA_ELEMENT = NebulaElement,
        ITEM = Equipment,
        FUEL = Fuel,
        OUTPOST = Outpost,
        FORTIFICATION = Fortification,
        TURRET = Turret,
        REPAIR_KIT = RepairKit,
        REPAIR_PATCH = RepairPatch,
        FORT_UPGRADE = FortRank,
        FortificationUpgrade = FortRank,
        OUTPOST_UPGRADE = OutRank,
        OutpostUpgrade = OutRank,
        BEACON = PersonalBeacon,
        MiningStation = MiningStationBlueprint,
        PASSIVE_BONUS = UpgradeBonus,
        TOTEM = Totem
    }
}
