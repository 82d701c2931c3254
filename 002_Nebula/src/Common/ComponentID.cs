namespace Common
{
    /// <summary>
    /// Component kinds of a world object; the exporters write the member name as the component id.
    /// </summary>
    public enum ComponentID
    {
        activatable_object,
        asteroid,
        bot,
        bot_character,
        bot_ship,
        db_object,
        energy,
        modifiers,
        ship_movable,
        ai,
        damagable,
        nebula_object,
        MAIN_OTPOST,
        MODEL,
        OUTPOST,
        PLANET_OBJECT,
        PLAYER_AI_STATE,
        PVP_STORE,
        RACE,
        RESPAWN,
        SERVER_STATION,
        SHARED_CHEST,
        SHIP_WEAPON,
        SIMPLE_MOVABLE_OBJECT,
        SKILLS,
        SUB_ZONE,
        TARGET,
        TELEPORT,
        TURRET,
        Planet,
        MiningStation,
        BOT
    }
}
