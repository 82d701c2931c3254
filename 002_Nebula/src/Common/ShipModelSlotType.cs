namespace Common
{
    /// <summary>
    /// Module slots of a ship model.
    /// </summary>
    public enum ShipModelSlotType : byte
    {
        CORE,
        MID,
        OUTER,
        EDGE,
        O1
    }
}
