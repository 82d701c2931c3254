namespace Common
{
    /// <summary>
    /// Operations of the select-character (social) server; the code also names them OpCodes.
    /// </summary>
    public enum SelectCharacterOperationCode : byte
    {
        GetCharacters = 1,
        CreateCharacter,
        DeleteCharacter,
        SelectCharacter,
        GetMails,
        CreateMailMessage,
        DeleteMailMessage,
        MoveAttachmentToStation,
        InvokeMethodOperation,
        GetNotifications,
        HandleNotification,
        GetGuild,
        CreateGuild,
        InviteGuild,
        ExitGuild,
        SetGuildDescription,
        ChangeGuildMemberStatus,
        DeleteGuild,
        GetPlayerStore,
        BuyProduct,
        RemoveProduct,
        SetNewPrice,
        MoveStationToBank,
        MoveBankToStation,
        BuyPVPItem,
        GetAuctionItems
    }
}
