namespace Nebula.Mmo.Games
{
    /// <summary>
    /// Events the select-character (social) server pushes.
    /// </summary>
    public enum GameEventCodes : byte
    {
        UpdateNotifications = 1,
        UpdateCharacter,
        GuildUpdate,
        ChatMessage,
        GroupUpdate,
        GroupRemoved,
        UpdatePlayerStore,
        MailUpdated,
        Generic
    }
}
