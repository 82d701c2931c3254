/*
 * Keys are bytes numbered by position from SubCode at 1, so CharacterId is 3 and Body is 25.
 * Inserting or reordering a member renumbers every key after it.
 */
namespace Common
{
    /// <summary>
    /// Keys of the parameters of the select-character server's events.
    /// </summary>
    public enum ParameterKey : byte
    {
        SubCode = 1,
        AdditionalData,
        CharacterId,
        CharacterName,
        ChatMessageId,
        ChatMessageSourceLogin,
        ChatMessageTargetLogin,
        ChatMessageTargetCharacterId,
        ChatMessageGroup,
        ChatMessageMessage,
        ChatMessageLinks,
        GroupID,
        Guilds,
        Mails,
        Notifications,
        Race,
        ErrorCode,
        PlayerPvpPoints,
        PlayerCredits,
        RaceCommader,
        MessageCountNew,
        DirectPurchaseRunning,
        BodyType,
        Title,
        Body
    }
}
