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
        public List<ClientMailMessage> messages { get; } = new List<ClientMailMessage>();

        public void ParseInfo(Hashtable info)
        {
            messages.Clear();
            foreach (DictionaryEntry entry in info)
            {
                var message = entry.Value as Hashtable;
                if (message != null)
                {
                    messages.Add(new ClientMailMessage(entry.Key.ToString(), message));
                }
            }
        }
    }
}
