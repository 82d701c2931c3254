namespace Nebula.Mmo.Games.Strategies.Events
{
    /// <summary>
    /// Sub codes of the game server's generic event (the SubCode parameter, a byte).
    /// </summary>
    public enum CustomEventCode : byte
    {
        TargetUpdate,
        JumpToPosition,
        Activator,
        ReceiveExp,
        WasKilled,
        UpdateCombatStats,
        TeleportationJump,
        SubZoneUpdated,
        SetPosition,
        Resurrect,
        ModelUpdated,
        UnderConstructUpdated,
        PlanetInfoReceived,
        MinigStationInfoReceived,
        PAssiveBonusCompleted,
        PassiveBonusesUpdate,
        DamageDron,
        HealDron,
        UpdateWorldRace
    }
}
