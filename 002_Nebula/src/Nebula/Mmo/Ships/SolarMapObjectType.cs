namespace Nebula.Mmo.Ships
{
    /// <summary>
    /// Kinds of marks on the system map.
    /// </summary>
    public enum SolarMapObjectType
    {
        MyShip,
        OtherPlayer,
        Station,
        Teleport,
        Zone
    }
}
