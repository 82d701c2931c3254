namespace Nebula.Mmo.Ships
{
    /// <summary>
    /// Finer kinds of system map marks: teleports inside or out of the system, and other players by
    /// relation.
    /// </summary>
    public enum SolarObjectSubType
    {
        InnerTeleport,
        OuterTeleport,
        PlayerEnemy,
        PlayerFriend,
        PlayerGroup
    }
}
