namespace Common
{
    /// <summary>
    /// Kinds of world objects, as the game server sends them in a byte (player 0, bot 1, teleport 6
    /// and station 7, the numbers the local map names them by). The code spells the kinds several
    /// ways; each spelling is another name of the same value.
    /// </summary>
    public enum ItemType : byte
    {
        player = 0,
        bot = 1,
        asteroid = 2,
        item = 3,
        wreck = 4,
        teleport = 6,
        station = 7,

        Player = player,
        PLAYER = player,
        ItemTypeShip = player,

        Bot = bot,
        BOT = bot,
        ItemTypeObject = bot,
        PLANET = bot,
        MiningStation = bot,

        Asteroid = asteroid,
        ASTEROID = asteroid,
        ItemTypeCluster = asteroid,
        RESOURCE = asteroid,

        Chest = item,
        CONTAINER = item,
        ItemTypeGift = item,

        TreasureChest = wreck,
        SHAREDCONTAINER = wreck,
        ItemTypeSalvage = wreck,

        Teleport = teleport,
        TELEPORT = teleport,
        ItemTypeGate = teleport,
        WAYPOINT = teleport,

        Station = station,
        STATION = station,
        ItemTypeBotProgressive = station
    }
}
