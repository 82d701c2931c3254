namespace Nebula.Client.Notifications
{
    /// <summary>
    /// The answer a notification expects from the player; None when it only informs.
    /// </summary>
    public enum NotficationRespondAction
    {
        None
    }
}
