using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client.Notifications
{
    /// <summary>
    /// One notification: its text and whether the player handled it.
    /// </summary>
    public class Notification
    {
        public Notification(string id, Hashtable data)
        {
            this.id = id;
            this.data = data;
            text = data.GetValue<string>("text", string.Empty);
            handled = data.GetValue<bool>("handled", false);
        }

        public string id { get; private set; }
        public string text { get; private set; }
        public bool handled { get; private set; }
        public Hashtable data { get; private set; }
    }
}
