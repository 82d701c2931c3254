/*
 * Keeps the notification table in step with the server. Each ParseInfo replaces the whole set with
 * the entries just received, so an id the server no longer sends is dropped. It also records which
 * entries were absent before that call, so callers can pick out the fresh ones.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client.Notifications
{
    /// <summary>
    /// The player's notifications, keyed by id; newNotifications are those the last update added.
    /// </summary>
    public class ClientNotifications
    {
        public Dictionary<string, Notification> notifications { get; } = new Dictionary<string, Notification>();
        public Dictionary<string, Notification> newNotifications { get; } = new Dictionary<string, Notification>();

        public int notHandledCount
        {
            // Counted again on every read, so it reflects the handled flags as they stand now.
            get { return notifications.Values.Count(n => !n.handled); }
        }

        public void ParseInfo(Hashtable info)
        {
            newNotifications.Clear();
            // Collected separately so the containment test below still checks the previous set;
            // clearing notifications first would mark every entry as new.
            var received = new Dictionary<string, Notification>();
            foreach (DictionaryEntry entry in info)
            {
                var data = entry.Value as Hashtable;
                if (data == null)
                {
                    continue;
                }
                var notification = new Notification(entry.Key.ToString(), data);
                received[notification.id] = notification;
                if (!notifications.ContainsKey(notification.id))
                {
                    newNotifications.Add(notification.id, notification);
                }
            }
            notifications.Clear();
            foreach (var pair in received)
            {
                notifications.Add(pair.Key, pair.Value);
            }
        }
    }
}
