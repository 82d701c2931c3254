namespace Nebula.Server.Components
{
    /// <summary>
    /// Sub types of the components that come in several kinds; exported by member name.
    /// </summary>
    public enum ComponentSubType
    {
        Bot,
        BotShip,
        Player,
        Ship,
        PLAYER_CHARACTER,
        MODEL,
        RACEABLE_MODEL,
        SHIP_WEAPON,
        SIMPLE_MOVABLE,
        SPAWN_PIRATE_ACTIVATOR,
        OUTPOST_DAMAGABLE,
        FollowPath,
        STAY_AI
    }
}
