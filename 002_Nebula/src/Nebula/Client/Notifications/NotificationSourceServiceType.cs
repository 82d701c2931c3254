namespace Nebula.Client.Notifications
{
    /// <summary>
    /// The server service that sent a notification.
    /// </summary>
    public enum NotificationSourceServiceType
    {
        ServerService,
        CoalitionService,
        USAService,
        FriendsService,
        ClanService
    }
}
