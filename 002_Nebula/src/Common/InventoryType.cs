namespace Common
{
    /// <summary>
    /// The inventories of a character: the ship's cargo, the station hold and the bank. The views
    /// name each in several spellings; each spelling is the same value.
    /// </summary>
    public enum InventoryType : byte
    {
        Ship,
        Station,
        Bank,

        Inventory = Ship,
        PLAYER = Ship,
        Cargo = Ship,
        STATION = Station,
        Mobile = Station,
        BANK = Bank
    }
}
