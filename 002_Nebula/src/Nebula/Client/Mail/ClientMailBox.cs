using System.Collections;
using System.Collections.Generic;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client.Mail
{
    /// <summary>
    /// The player's mail: each entry of the server's table is one message, keyed by its id.
    /// </summary>
    public class ClientMailBox
    {
        public Dictionary<string, MailMessage> messages { get; } = new Dictionary<string, MailMessage>();

        public void ParseInfo(Hashtable info)
        {
            messages.Clear();
            foreach (DictionaryEntry entry in info)
            {
                var message = entry.Value as Hashtable;
                if (message != null)
                {
                    messages[entry.Key.ToString()] = new MailMessage(entry.Key.ToString(), message);
                }
            }
        }
    }
}
