namespace Common
{
    /// <summary>
    /// Kinds of bot world objects. ENEMY (the type-name table's) and NPC_MOB (the death
    /// explosions') are other spellings of BOT, the hostile ship that the icons show as bot_enemy;
    /// the target menu's Planet, MiningStation and PvpStoreStation are the tables' PLANET, DRILL (a
    /// planet slot's station shows the drill sprite) and PVPSTORE.
    /// </summary>
    public enum BotItemSubType
    {
        UNKNOWN,
        BOT,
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
        NPC_BOSS,
        XG_MOB,
        XG_BOSS,
        XG_OUTPOST,
        Material,
        Outpost,
        Stronghold,
        CoalitionBuilding,
        ENEMY = BOT,
        NPC_MOB = BOT,
        Planet = PLANET,
        MiningStation = DRILL,
        PvpStoreStation = PVPSTORE
    }
}
