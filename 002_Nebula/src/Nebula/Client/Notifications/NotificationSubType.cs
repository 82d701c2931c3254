namespace Nebula.Client.Notifications
{
    /// <summary>
    /// What a notification says; decides how its text is composed.
    /// </summary>
    public enum NotificationSubType
    {
        LocalizedName,
        HumanInputRequired,
        FullLocationAlert,
        PurchaseSuccessAlert,
        NeedElectorsResultsAreIn,
        FreeAccessAirdropAlert,
        FriendRequestReceivedAlert,
        FriendRequestAcceptedAlert,
        AcceptedToClanAlert
    }
}
