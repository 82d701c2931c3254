namespace Nebula.Mmo.Games
{
    /// <summary>
    /// Operations of the game server. ExecAction calls a named action of the player's ship on the
    /// server (parameters Action and Parameters); the others have reply handlers of their own.
    /// </summary>
    public enum GameOperationCode : byte
    {
        ExecAction = 1,
        AddFromContainer,
        AddInterestArea,
        AttachInterestArea,
        DetachInterestArea,
        RemoveInterestArea,
        SetViewDistance,
        EnterWorkshop,
        ExitWorkshop,
        GetWeapon,
        GetWorlds,
        MoveAsteroidToInventory,
        RaiseGenericEvent,
        RequestContainer,
        RequestServerId,
        RequestShipModel,
        Respawn,
        SpawnItem,
        TestUseSkill
    }
}
