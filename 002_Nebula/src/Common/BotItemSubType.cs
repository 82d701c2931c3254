namespace Common
{
    /// <summary>
    /// Kinds of bot world objects.
    /// </summary>
    public enum BotItemSubType
    {
        UNKNOWN,
        BOT,
        ENEMY,
        ACTIVATOR,
        DRILL,
        MISC,
        OUTPOST,
        MAIN_OUTPOST,
        FORTIFICATION,
        TURRET,
        PLANET,
        PVPSTORE,
        PIRATE_STATION,
        NPC_MOB,
        NPC_BOSS,
        XG_MOB,
        XG_BOSS,
        XG_OUTPOST,
        Material,
        Outpost,
        Stronghold,
        CoalitionBuilding,
        Planet,
        MiningStation,
        PvpStoreStation
    }
}
