using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client.Notifications
{
    /// <summary>
    /// One notification, keyed by id in the notifications table. Server table keys: "text",
    /// "handled", "subType" (NotificationSubType as int), "sourceServiceType"
    /// (NotificationSourceServiceType as int), "respondAction" (NotficationRespondAction as int),
    /// "data" (the service's own values under numeric keys), "formatParameters" (FormatParameters
    /// table).
    /// </summary>
    public class Notification
    {
        public Notification(string id, Hashtable info)
        {
            this.id = id;
            text = info.GetValue<string>("text", string.Empty);
            handled = info.GetValue<bool>("handled", false);
            subType = (NotificationSubType)info.GetValue<int>("subType", 0);
            sourceServiceType = (NotificationSourceServiceType)info.GetValue<int>("sourceServiceType", 0);
            respondAction = (NotficationRespondAction)info.GetValue<int>("respondAction", 0);
            data = info.GetValue<Hashtable>("data", null) ?? new Hashtable();
            formatParameters = new FormatParameters(info.GetValue<Hashtable>("formatParameters", null));
        }

        public string id { get; private set; }
        public string text { get; private set; }
        public bool handled { get; private set; }
        public NotificationSubType subType { get; private set; }
        public NotificationSourceServiceType sourceServiceType { get; private set; }
        public NotficationRespondAction respondAction { get; private set; }
        public Hashtable data { get; private set; }
        public FormatParameters formatParameters { get; private set; }
    }
}
